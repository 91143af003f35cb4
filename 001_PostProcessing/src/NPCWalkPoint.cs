/*
 * Holds the walk points an NPC may head for after this one.
 */
using UnityEngine;

public class NPCWalkPoint : MonoBehaviour
{
    public GameObject[] NextOptions;
}
