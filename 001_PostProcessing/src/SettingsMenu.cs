/*
 * Drives a settings menu whose public handlers take an index, toggle state or slider value and
 * change Unity quality, screen, audio, terrain, water and camera options, or swap post-processing
 * effect models in the PostProcessingBehaviour profile. UpdateSettingsMenu rebuilds the resolution
 * list from the display and syncs the dropdowns and toggles to the current screen and quality
 * state. PostProcessAdjust moves every effect slider to a preset position for the active quality
 * level. SetQuality calls both, so picking a quality level resets all sliders. Volume and look
 * sensitivity persist through PlayerPrefs and are restored in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;


public class SettingsMenu : MonoBehaviour
{
    public CameraManagement CameraCenter;
    public GameObject[] Cameras;
    public Terrain[] Terrains;
    public Dropdown GraphicsDropdown;
    public Dropdown ResolutionsDropdown;
    /// <summary>
    /// Filled by UpdateSettingsMenu; dropdown option i matches entry i, which SetResolution relies
    /// on when it indexes this array.
    /// </summary>
    Resolution[] AvaliableResolutions;
    public Toggle FullScreenToggle, VsyncToggle;
    public Slider AntialiasingSlider;
    public Slider AmbientOcclusionSlider;
    public Slider BloomSlider;
    public Slider MotionBlurSlider;
    public Slider ReflectionsSlider;
    public Slider ShadowQualitySlider;
    public Slider DetailDensitySlider;
    public Slider DetailDistanceSlider;
    public Slider TreeDistanceSlider, VolumeSlider, LookSensivitySlider;
    public Slider TextureQualitySlider;
    public Slider WaterQualitySlider;
    /// <summary>
    /// Indexed by quality level in PostProcessAdjust, so it needs an entry for each level; each
    /// entry is used as a normalized slider position from 0 to 1.
    /// </summary>
    public float[] SliderValues;
    public PostProcessingBehaviour PostProcessingBehaviour;
    /// <summary>
    /// Preset models, one per slider step; the Update handlers below copy the chosen one into the
    /// profile.
    /// </summary>
    public AntialiasingModel AntiAliasing0, AntiAliasing1, AntiAliasing2, AntiAliasing3, AntiAliasing4, AntiAliasing5;
    public AmbientOcclusionModel AmbientOcclusion0, AmbientOcclusion1, AmbientOcclusion2, AmbientOcclusion3, AmbientOcclusion4;
    public BloomModel Bloom0, Bloom1;
    public MotionBlurModel MotionBlur0, MotionBlur1;
    public ScreenSpaceReflectionModel ScreenSpaceReflection0, ScreenSpaceReflection1, ScreenSpaceReflection2;
    public GameObject OceanBase, WaterQuality0, WaterQuality1, LakeQuality0, LakeQuality1;

    /// <summary>
    /// Runs before any Start, so the resolution array and sliders are ready early; Start repeats
    /// the same setup.
    /// </summary>
    private void Awake()
    {
        PostProcessAdjust();
        UpdateSettingsMenu();
    }

    void Start()
    {
        PostProcessAdjust();
        UpdateSettingsMenu();
        // GetFloat returns 0 for a missing key, so a saved volume is applied only when positive; a
        // missing or zero entry leaves the slider and listener unchanged.
        if (PlayerPrefs.GetFloat("MasterVolume") > 0)
        {
            VolumeSlider.value = PlayerPrefs.GetFloat("MasterVolume");
            AudioListener.volume = VolumeSlider.value;
        }
        if (PlayerPrefs.GetFloat("LookSensivity") > 0)
        {
            LookSensivitySlider.value = PlayerPrefs.GetFloat("LookSensivity");
        }
        else if (PlayerPrefs.GetFloat("LookSensivity") == 0)
        {
            PlayerPrefs.SetFloat("LookSensivity", 1);
            LookSensivitySlider.value = 1;
            UpdateLookSensivity(1);
        }
    }

    /// <summary>
    /// Changing the quality level resets every effect slider to that level's preset and refreshes
    /// the menu.
    /// </summary>
    public void SetQuality(int i)
    {
        QualitySettings.SetQualityLevel(i);
        PostProcessAdjust();
        UpdateSettingsMenu();
    }

    /// <summary>
    /// Keeps the current fullscreen state; the index comes from the dropdown built in
    /// UpdateSettingsMenu.
    /// </summary>
    public void SetResolution(int ResolutionIndex)
    {
        Screen.SetResolution(AvaliableResolutions[ResolutionIndex].width, AvaliableResolutions[ResolutionIndex].height, Screen.fullScreen);
    }
    public void ToggleFullScreen(bool Toggle)
    {
        Screen.fullScreen = Toggle;
    }
    /// <summary>
    /// Saved so that Start can restore it in the next session.
    /// </summary>
    public void UpdateVolume(float Value)
    {
        AudioListener.volume = Value;
        PlayerPrefs.SetFloat("MasterVolume", Value);
    }
    public void ToggleVsync(bool Toggle)
    {
        // vSyncCount 1 waits for every vertical blank, and 0 turns sync off.
        if (Toggle == true)
        {
            QualitySettings.vSyncCount = 1;
        }
        if (Toggle == false)
        {
            QualitySettings.vSyncCount = 0;
        }
    }
    public void UpdateDetailDensity(float Value)
    {
        for (int i = 0; i < Terrains.Length; i++)
        {
            Terrains[i].detailObjectDensity = Value;
        }
    }
    public void UpdateDetailDistance(float Value)
    {
        for (int i = 0; i < Terrains.Length; i++)
        {
            Terrains[i].detailObjectDistance = Value;
        }
    }
    /// <summary>
    /// The billboard distance follows the draw distance, so both take the same value.
    /// </summary>
    public void UpdateTreeDistance(float Value)
    {
        for (int i = 0; i < Terrains.Length; i++)
        {
            Terrains[i].treeDistance = Value;
            Terrains[i].treeBillboardDistance = Value;
        }
    }
    public void ToggleAutoAdjustCamera(bool Value)
    {
        CameraCenter.AutoAdjustCamera = Value;
    }
    /// <summary>
    /// Saved under the same key that Start reads back.
    /// </summary>
    public void UpdateLookSensivity(float Value)
    {
        CameraCenter.LookSensivity = Value;
        PlayerPrefs.SetFloat("LookSensivity", Value);
    }

    public void UpdateAntiAlising(float Value)
    {
        // The slider value is truncated, so 2.7 picks AntiAliasing2; values outside 0 to 5 leave
        // the profile unchanged.
        switch ((int)Value)
        {
            case 0:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing0;
                break;
            case 1:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing1;
                break;
            case 2:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing2;
                break;
            case 3:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing3;
                break;
            case 4:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing4;
                break;
            case 5:
                PostProcessingBehaviour.profile.antialiasing = AntiAliasing5;
                break;
        }
    }

    public void UpdateAmbientOcclusion(float Value)
    {
        // Truncated the same way; only 0 to 4 map to a model.
        switch ((int)Value)
        {
            case 0:
                PostProcessingBehaviour.profile.ambientOcclusion = AmbientOcclusion0;
                break;
            case 1:
                PostProcessingBehaviour.profile.ambientOcclusion = AmbientOcclusion1;
                break;
            case 2:
                PostProcessingBehaviour.profile.ambientOcclusion = AmbientOcclusion2;
                break;
            case 3:
                PostProcessingBehaviour.profile.ambientOcclusion = AmbientOcclusion3;
                break;
            case 4:
                PostProcessingBehaviour.profile.ambientOcclusion = AmbientOcclusion4;
                break;
        }
    }

    public void UpdateBloom(float Value)
    {
        // Only 0 and 1 select a model, here and in UpdateMotionBlur; any other value changes
        // nothing.
        switch ((int)Value)
        {
            case 0:
                PostProcessingBehaviour.profile.bloom = Bloom0;
                break;
            case 1:
                PostProcessingBehaviour.profile.bloom = Bloom1;
                break;
        }
    }

    public void UpdateMotionBlur(float Value)
    {
        switch ((int)Value)
        {
            case 0:
                PostProcessingBehaviour.profile.motionBlur = MotionBlur0;
                break;
            case 1:
                PostProcessingBehaviour.profile.motionBlur = MotionBlur1;
                break;
        }
    }

    public void UpdateScreenSpaceReflection(float Value)
    {
        switch ((int)Value)
        {
            case 0:
                PostProcessingBehaviour.profile.screenSpaceReflection = ScreenSpaceReflection0;
                break;
            case 1:
                PostProcessingBehaviour.profile.screenSpaceReflection = ScreenSpaceReflection1;
                break;
            case 2:
                PostProcessingBehaviour.profile.screenSpaceReflection = ScreenSpaceReflection2;
                break;
        }
    }

    public void UpdateShadowQuality(float Value)
    {
        // Each step raises shadow map resolution and distance; step 0 also disables shadows and
        // step 1 allows only hard shadows.
        switch ((int)Value)
        {
            case 0:
                QualitySettings.shadowResolution = ShadowResolution.Low;
                QualitySettings.shadowDistance = 15;
                QualitySettings.shadows = ShadowQuality.Disable;
                break;
            case 1:
                QualitySettings.shadowResolution = ShadowResolution.Medium;
                QualitySettings.shadowDistance = 50;
                QualitySettings.shadows = ShadowQuality.HardOnly;
                break;
            case 2:
                QualitySettings.shadowResolution = ShadowResolution.High;
                QualitySettings.shadowDistance = 100;
                QualitySettings.shadows = ShadowQuality.All;
                break;
            case 3:
                QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                QualitySettings.shadowDistance = 150;
                QualitySettings.shadows = ShadowQuality.All;
                break;
        }
    }
    public void UpdateTextureQuality(float Value)
    {
        // masterTextureLimit drops that many mipmap levels, so step 0 loads textures at an eighth
        // of full size and step 3 at full size.
        switch ((int)Value)
        {
            case 0:
                QualitySettings.masterTextureLimit = 3;
                break;
            case 1:
                QualitySettings.masterTextureLimit = 2;
                break;
            case 2:
                QualitySettings.masterTextureLimit = 1;
                break;
            case 3:
                QualitySettings.masterTextureLimit = 0;
                break;
        }
    }
    public void UpdateWater(float Value)
    {
        // Exact matches only: 0 enables the first water and lake objects and hides OceanBase, 1
        // enables the second set and OceanBase, and other values do nothing.
        if (Value == 0)
        {
            WaterQuality0.SetActive(true);
            WaterQuality1.SetActive(false);
            LakeQuality0.SetActive(true);
            LakeQuality1.SetActive(false);
            OceanBase.SetActive(false);
        }
        if (Value == 1)
        {
            WaterQuality0.SetActive(false);
            WaterQuality1.SetActive(true);
            LakeQuality0.SetActive(false);
            LakeQuality1.SetActive(true);
            OceanBase.SetActive(true);
        }
    }

    public void UpdateSettingsMenu()
    {
        //Displays all Avaliable Resolutions
        AvaliableResolutions = Screen.resolutions;
        List<string> ResolutionsOptions = new List<string>();
        ResolutionsDropdown.ClearOptions();
        for (int i = 0; i < AvaliableResolutions.Length; i++)
        {
            ResolutionsOptions.Add(AvaliableResolutions[i].width + " x " + AvaliableResolutions[i].height);
        }
        ResolutionsDropdown.AddOptions(ResolutionsOptions);
        // Selects the entry matching the current screen size; when several entries share that
        // size, such as ones with different refresh rates, the last one wins.
        for (int i = 0; i < AvaliableResolutions.Length; i++)
        {
            if (AvaliableResolutions[i].width == Screen.currentResolution.width)
            {
                if (AvaliableResolutions[i].height == Screen.currentResolution.height)
                {
                    ResolutionsDropdown.value = i;
                }
            }
        }
        ResolutionsDropdown.RefreshShownValue();
        // Dropdown option indices are read as quality levels, both here and in SetQuality.
        GraphicsDropdown.value = QualitySettings.GetQualityLevel();
        GraphicsDropdown.RefreshShownValue();
        FullScreenToggle.isOn = Screen.fullScreen;
        if (QualitySettings.vSyncCount > 0)
        {
            VsyncToggle.isOn = true;
        }
        else
        {
            VsyncToggle.isOn = false;
        }
        PostProcessAdjust();
    }
    /// <summary>
    /// All sliders get the same preset, SliderValues[level]; with SliderValues[2] = 0.5 at level 2,
    /// a slider from 0 to 4 lands on 2.
    /// </summary>
    public void PostProcessAdjust()
    {
        AntialiasingSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        AmbientOcclusionSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        BloomSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        MotionBlurSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        ReflectionsSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        ShadowQualitySlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        DetailDensitySlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        DetailDistanceSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        TreeDistanceSlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
        TextureQualitySlider.normalizedValue = SliderValues[QualitySettings.GetQualityLevel()];
    }
}
