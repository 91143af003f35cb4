using UnityEngine;
using static Build;

public partial class MainScene
{
    void BuildRaces()
    {
    }
}
