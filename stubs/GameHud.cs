// Stand-in for the game's HUD classes: each holds the fields the plugin reads, makes on Awake the
// children the plugin looks up by name, and writes its text fresh from the game state each Update,
// with the game's inline colours.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Base of the HUD text elements: a text on its own object that can flash.</summary>
public class SemiUI : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public float flashColorTime;
    public Color originalTextColor;
    public bool isHidden;

    protected virtual void Awake()
    {
        Text = gameObject.AddComponent<TextMeshProUGUI>();
        originalTextColor = Text.color;
    }

    /// <summary>While flashColorTime runs the text is white; when it runs out the text takes originalTextColor again.</summary>
    protected void SemiUIFlash()
    {
        if (flashColorTime <= 0f)
            return;
        flashColorTime -= Time.deltaTime;
        Text.color = flashColorTime > 0f ? Color.white : originalTextColor;
    }
}

internal static class Hierarchy
{
    /// <summary>Makes a child object, as the game's prefabs hold them.</summary>
    internal static GameObject AddChild(this Component parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    internal static T AddChild<T>(this Component parent, string name) where T : Component => parent.AddChild(name).AddComponent<T>();
}

public class HealthUI : SemiUI
{
    public TextMeshProUGUI textMaxHealth;

    protected override void Awake()
    {
        base.Awake();
        textMaxHealth = this.AddChild<TextMeshProUGUI>("HealthMax");
        this.AddChild<Image>("Plus");
    }

    private void Start()
    {
    }

    private void Update()
    {
        PlayerHealth playerHealth = PlayerAvatar.instance.playerHealth;
        Text.text = playerHealth.health.ToString();
        textMaxHealth.text = "<b><color=#008b20>/</color></b>" + playerHealth.maxHealth;
        SemiUIFlash();
    }
}

public class EnergyUI : SemiUI
{
    public TextMeshProUGUI textEnergyMax;

    protected override void Awake()
    {
        base.Awake();
        textEnergyMax = this.AddChild<TextMeshProUGUI>("EnergyMax");
        this.AddChild<Image>("Zap");
    }

    public void Start()
    {
    }

    public void Update()
    {
        Text.text = ((int)PlayerController.instance.EnergyCurrent).ToString();
        textEnergyMax.text = "<b><color=orange>/</color></b>" + (int)PlayerController.instance.EnergyStart;
        SemiUIFlash();
    }
}

public class GoalUI : SemiUI
{
    public int extractionPointsCompleted, extractionPoints;

    public void Update()
    {
        Text.text = $"{extractionPointsCompleted}<color=#7D250B>/</color>{extractionPoints}";
        SemiUIFlash();
    }
}

public class HaulUI : SemiUI
{
    public int haul, haulGoal;

    private void Update()
    {
        Text.text = $"<color=#558B2F>$</color>{haul}K<color=#616161>/</color><color=#558b2f>$</color>{haulGoal}K";
        SemiUIFlash();
    }
}

public class CurrencyUI : SemiUI
{
    public int currency;

    public void Update()
    {
        Text.text = $"${currency}K";
        SemiUIFlash();
    }
}

public class MissionUI : SemiUI
{
    private void Update()
    {
        SemiUIFlash();
    }
}

public class StatsUI : SemiUI
{
    protected override void Awake()
    {
        base.Awake();
        this.AddChild<TextMeshProUGUI>("StatsNumbers");
    }

    private void Update()
    {
    }
}

public class ToggleMuteUI : MonoBehaviour
{
    private void Awake()
    {
        this.AddChild<Image>("Icon");
    }

    private void Update()
    {
    }
}

public class BigMessageUI : SemiUI
{
    public Color bigMessageColor;

    public void BigMessage(string message, Color color)
    {
        Text.text = message;
        bigMessageColor = Text.color = originalTextColor = color;
    }

    private void Update()
    {
        SemiUIFlash();
    }
}

public class OverchargeUI : SemiUI
{
    public TextMeshProUGUI textOverchargeMax;

    protected override void Awake()
    {
        base.Awake();
        textOverchargeMax = this.AddChild<TextMeshProUGUI>("OverchargeMax");
        this.AddChild<Image>("Icon");
    }

    private void Update()
    {
        Text.text = Mathf.CeilToInt(PhysGrabber.instance.physGrabBeamOverChargeFloat * 100f).ToString();
        textOverchargeMax.text = "<b><color=red>/</color></b>100";
        SemiUIFlash();
    }
}

public class OverchargeRoundBarUI : MonoBehaviour
{
    public Color originalColor = new Color(1f, 0f, 0f, 0.5f);
    public Image roundBarBG;

    private void Awake()
    {
        roundBarBG = this.AddChild<Image>("Round Bar BG");
        // The game shows the ring only after a delay into an overcharge.
        roundBarBG.enabled = false;
    }

    private void Start()
    {
    }

    private void Update()
    {
        roundBarBG.color = originalColor;
    }
}

public class TumbleUI : MonoBehaviour
{
    public Color canExitColor1, canExitColor2, canNotExitColor1, canNotExitColor2;
    public float updateTime = 0.08f, introSpeed = 30f, outroSpeed = 80f;

    private void Start()
    {
    }
}

public class TumbleWingsUI : MonoBehaviour
{
    public ItemUpgradePlayerTumbleWingsLogic itemUpgradePlayerTumbleWingsLogic;

    private void Awake()
    {
        GameObject bar = this.AddChild("Bar");
        bar.transform.AddChild<TextMeshProUGUI>("Holder Left");
        bar.transform.AddChild<TextMeshProUGUI>("Holder Right");
        bar.transform.AddChild("Wing Left").transform.AddChild<RawImage>("Wing");
        bar.transform.AddChild("Wing Right").transform.AddChild<RawImage>("Wing");
        bar.transform.AddChild<RawImage>("Tumble Wings Bar");
    }

    private void Start()
    {
    }
}

public class ItemUpgradePlayerTumbleWingsLogic : MonoBehaviour
{
    public float tumbleWingTimer;
}

public class InventorySpot : MonoBehaviour
{
    private void Awake()
    {
        gameObject.AddComponent<RawImage>();
        this.AddChild<TextMeshProUGUI>("No Item");
        this.AddChild<TextMeshProUGUI>("Numbers");
    }

    private void Start()
    {
    }
}

public class Aim : MonoBehaviour
{
    public enum State { Default, Grabbable, Grab, Rotate, Climbable, Climb, Disabled }

    public class AimState
    {
        public State State;
        public Color Color;
    }

    public static Aim instance;

    public System.Collections.Generic.List<AimState> aimStates = new System.Collections.Generic.List<AimState>();
    public AimState defaultState;
    public State currentState;
    public Color currentColor;
    public Image image;

    public void Awake()
    {
        instance = this;
        image = gameObject.AddComponent<Image>();
        foreach (State state in Enum.GetValues<State>())
            aimStates.Add(new AimState { State = state, Color = Color.white });
        defaultState = aimStates[0];
        currentColor = image.color = defaultState.Color;
    }
}

public class HurtVignette : MonoBehaviour
{
    public static HurtVignette instance;

    public Color activeColor = new Color(0.7f, 0f, 0f, 0.7f);
    public Image image;
    public RectTransform rectTransform;
    public float lerp;

    private void Awake()
    {
        instance = this;
        image = gameObject.AddComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>The game's vignette: full colour when just hurt (lerp 1), fading out as lerp runs down.</summary>
    private void Update()
    {
        lerp = Mathf.Max(0f, lerp - Time.deltaTime);
        image.color = Color.Lerp(Color.clear, activeColor, lerp);
    }
}

public class ItemInfoUI : SemiUI
{
    public static ItemInfoUI instance;

    public VertexGradient originalGradient;
    public float messageTimer;
    public string messagePrev = "prev";

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    /// <summary>Shows a message for a moment; the game calls it each frame while an item is held or looked at.</summary>
    public void ItemInfoText(PhysGrabObject _item, string message, bool enemy)
    {
        if (!enemy)
            Text.colorGradient = originalGradient;
        Text.text = messagePrev = message;
        messageTimer = 0.1f;
    }

    private void Update()
    {
        messageTimer -= Time.deltaTime;
        if (messageTimer <= 0f)
        {
            Text.text = "";
            messagePrev = "prev";
        }
    }
}

public class WorldSpaceUIValue : MonoBehaviour
{
    public static WorldSpaceUIValue instance;

    public TextMeshProUGUI text;
    public float showTimer;

    private void Awake()
    {
        instance = this;
        text = gameObject.AddComponent<TextMeshProUGUI>();
    }

    /// <summary>Shows a valuable's value, or a shop item's cost; the game calls it each frame while one is looked at.</summary>
    public void Show(PhysGrabObject _grabObject, int _value, bool _cost, Vector3 _offset)
    {
        showTimer = 0.1f;
        text.text = "$" + SemiFunc.DollarGetString(_value);
        text.color = _cost ? new Color(1f, 0.2f, 0.2f) : new Color(0.2f, 1f, 0.2f);
    }

    public void Update()
    {
        showTimer -= Time.deltaTime;
        if (showTimer <= 0f)
            text.text = "";
    }
}

public class WorldSpaceUIParent : MonoBehaviour
{
    public static WorldSpaceUIParent instance;

    private void Awake()
    {
        instance = this;
    }

    public void ValueLostCreate(Vector3 _worldPosition, int _value)
    {
        var valueLost = this.AddChild<WorldSpaceUIValueLost>("Value Lost");
        valueLost.transform.position = _worldPosition;
        valueLost.value = _value;
    }
}

public class WorldSpaceUIValueLost : MonoBehaviour
{
    public int value;
    public Color textColor = new Color(1f, 0.2f, 0.2f);
    public Vector3 scale = Vector3.one;
    public float timer = 3f;
    private TextMeshProUGUI text;

    private void Awake()
    {
        text = gameObject.AddComponent<TextMeshProUGUI>();
    }

    public void Start()
    {
        text.text = "-$" + SemiFunc.DollarGetString(value);
    }

    private void Update()
    {
        text.color = textColor;
        transform.localScale = scale;
        timer -= Time.deltaTime;
        if (timer <= 0f)
            Destroy(gameObject);
    }
}

public class VehicleUI : SemiUI
{
    public TextMeshProUGUI valuableBoxText;

    protected override void Awake()
    {
        base.Awake();
        valuableBoxText = this.AddChild<TextMeshProUGUI>("Valuable Box Text");
    }

    public void ShowSpeed(float speed)
    {
        Text.text = Digits((int)speed, 3, "#4A151080", "yellow") + "<color=orange>km/h</color>";
    }

    public void ShowValuableBoxValue(int value)
    {
        valuableBoxText.text = "<color=#558B2F80>$</color>" + Digits(value, 6, "#4A151080", "#FFFF00A6");
    }

    // The number padded with leading zeros in a dark colour: 42 in 3 digits is a dark "0", then "42".
    private static string Digits(int value, int width, string zeroColor, string color)
        => $"<color={zeroColor}>{new string('0', Math.Max(0, width - value.ToString().Length))}</color><color={color}>{value}</color>";
}
