/*
 * Drives a character's material glow from layered display flags. StartBright, StartChain and
 * StartDangerous set bits in mDisplayMode, the End methods clear them, and every change re-derives
 * the look in SetUpByMode. Init must run first, since it captures the material and the default
 * _AddColor and _Color values that SetShader writes back on each mode change. While a looping mode
 * is active, Update swings _AddColor between two colors on a sine wave, and in dangerous mode it
 * swings _Color as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdditiveColorVary : MonoBehaviour {
    public Color startColor;
    public Color endColor;
    public float speed = 1.5f;

    /// <summary>
    /// Default _AddColor per material, captured in Init; SetShader restores them only while this
    /// count equals allMaterials.Count.
    /// </summary>
    private List<Color> defaultColors = new List<Color>();
    private List<Material> allMaterials = new List<Material>();
    private bool isEnable;
    private WrapMode m_WrapMode;
    private Shader brightShader;
    private Shader addColorShader;
    /// <summary>
    /// Awake snapshots of the inspector endColor and speed; chain mode writes them back after
    /// dangerous mode has overwritten both fields.
    /// </summary>
    private Color defaultEndColor;
    private Color mainStartColor;
    private Color mainEndColor;
    private List<Color> mainColors = new List<Color>();
    private float dangerousSpeed;
    private float defaultSpeed;
    private bool loopMainColor;

    class DisplayMode
    {
        /// <summary>
        /// Each mode is a distinct bit, so several can be active together; SetUpByMode resolves
        /// them in priority order: Combo, then Chain, then Dangerous.
        /// </summary>
        public const uint defaultMode = 0;
        public const uint ComboMode = 1;
        public const uint ChainMode = 2;
        public const uint DangerousMode = 4;
    }

    private uint mDisplayMode;
    private Color dangerousColor;

    public enum WrapMode {
        Fixed,
        Loop,
        Twink,
    }

    void Awake() {
        if (brightShader == null) {
            brightShader = Shader.Find("iPhone/SolidTexture_Color_Cartoon_Bright");
        }
        if (addColorShader == null) {
            addColorShader = Shader.Find("iPhone/SolidTexture_Color_Cartoon_AdditiveColor");
        }
        defaultEndColor = endColor;
        defaultSpeed = speed;
        mDisplayMode = DisplayMode.defaultMode;
        loopMainColor = false;
    }

    void Start() {
        
    }

    public void Update() {
        if (isEnable && m_WrapMode == WrapMode.Loop) {
            // Maps the sine to 0..1: at Time.time * speed = 0 the ratio is 0.5, at π/2 it is 1
            // (pure endColor), at 3π/2 it is 0; a higher speed shortens the period 2π/speed.
            float colorRatio = (1.0f + Mathf.Sin(Time.time * speed)) * 0.5f;
            Color curColor = Color.Lerp(startColor, endColor, colorRatio);
            foreach (Material mat in allMaterials) {
                mat.SetColor("_AddColor", curColor);
            }
            if (loopMainColor) {
                curColor = Color.Lerp(mainStartColor, mainEndColor, colorRatio);
                foreach (Material mat in allMaterials) {
                    mat.SetColor("_Color", curColor);
                }
            }
        }
    }

    public void Init(GameObject character, Transform root) {
        // A repeat Init only resets the mode flags; the material list is built once.
        if (allMaterials.Count > 0) {
            Reset();
            return;
        }
        // Only the first SkinnedMeshRenderer found under character contributes a material.
        Material mat = character.GetComponentInChildren<SkinnedMeshRenderer>().material;

        if (mat != null) {
            allMaterials.Add(mat);
        }
        foreach (Material curMat in allMaterials) {
            if (curMat.HasProperty("_AddColor")) {
                defaultColors.Add(curMat.GetColor("_AddColor"));
            }
            if (curMat.HasProperty("_Color")) {
                mainColors.Add(curMat.GetColor("_Color"));
            }
        }
    }

    public void StartBright() {
        mDisplayMode |= DisplayMode.ComboMode;
        SetUpByMode();
    }

    public void EndBright() {
        mDisplayMode &= ~DisplayMode.ComboMode;
        SetUpByMode();
    }

    public void StartChain() {
        mDisplayMode |= DisplayMode.ChainMode;
        SetUpByMode();
    }

    public void EndChain() {
        mDisplayMode &= ~DisplayMode.ChainMode;
        SetUpByMode();
    }

    /// <summary>
    /// Dangerous settings are stored even while Combo or Chain is set, and take effect once both
    /// higher-priority bits are cleared.
    /// </summary>
    public void StartDangerous(Color endColor, Color startMainColor, Color endMainColor, float speed = 1.5f) {
        dangerousColor = endColor;
        mainStartColor = startMainColor;
        mainEndColor = endMainColor;
        dangerousSpeed = speed;
        mDisplayMode |= DisplayMode.DangerousMode;
        SetUpByMode();
    }

    public void EndDangerous() {
        mDisplayMode &= ~DisplayMode.DangerousMode;
        SetUpByMode();
    }

    public void Reset() {
        // Skips SetUpByMode when already in default mode, so a repeated Reset does not reapply the
        // shader and colors.
        if (mDisplayMode != DisplayMode.defaultMode) {
            mDisplayMode = DisplayMode.defaultMode;
            SetUpByMode();
        }
    }

    void SetShader(Shader shader) {
        // Swapping the shader also rewrites both color properties with the captured defaults,
        // replacing whatever Update last wrote.
        if (defaultColors.Count > 0 && defaultColors.Count == allMaterials.Count) {
            for (int i = 0; i < defaultColors.Count; ++i) {
                allMaterials[i].shader = shader;
                allMaterials[i].SetColor("_AddColor", defaultColors[i]);
                allMaterials[i].SetColor("_Color", mainColors[i]);
            }
        }
    }

    void SetUpByMode() {
        // Combo holds the bright shader steady; Update writes nothing while isEnable is false.
        if ((mDisplayMode & DisplayMode.ComboMode) != 0) {
            isEnable = false;
            loopMainColor = false;
            SetShader(brightShader);
        } else if ((mDisplayMode & DisplayMode.ChainMode) != 0) {
            isEnable = true;
            m_WrapMode = WrapMode.Loop;
            loopMainColor = false;
            endColor = defaultEndColor;
            speed = defaultSpeed;
            SetShader(addColorShader);
        } else if ((mDisplayMode & DisplayMode.DangerousMode) != 0) {
            isEnable = true;
            m_WrapMode = WrapMode.Loop;
            loopMainColor = true;
            speed = dangerousSpeed;
            endColor = dangerousColor;
            SetShader(addColorShader);
        } else {
            isEnable = false;
            loopMainColor = false;
            SetShader(addColorShader);
        }
    }
}
