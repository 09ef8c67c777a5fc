// Stand-in for the game's world classes: the level, the player and their input, grabbing and
// valuables, and the map. They hold the fields the plugin reads and do only what its patches
// read or change.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public static LevelGenerator Instance;

    public bool Generated;

    private void Awake()
    {
        Instance = this;
    }
}

public enum InputKey { Sprint }

public static class SemiFunc
{
    // The input state, set by the host where the game reads its input system (stand-in only).
    public static bool menuLevel;
    public static float movementX, movementY;
    public static readonly HashSet<InputKey> inputsDown = new HashSet<InputKey>();

    public static bool MenuLevel() => menuLevel;

    public static float InputMovementX() => movementX;

    public static float InputMovementY() => movementY;

    public static bool InputDown(InputKey key) => inputsDown.Contains(key);

    public static bool MasterOnlyRPC(PhotonMessageInfo info) => info.SenderIsMasterClient;

    /// <summary>Dollars with thousands separators: 12345 gives "12,345".</summary>
    public static string DollarGetString(int value) => value.ToString("#,0", CultureInfo.InvariantCulture);
}

public class PlayerAvatar : MonoBehaviour
{
    public static PlayerAvatar instance;

    public PlayerHealth playerHealth;
    public PlayerTumble tumble;
    public bool isDisabled, isTumbling;

    private void Awake()
    {
        instance = this;
        playerHealth = gameObject.AddComponent<PlayerHealth>();
        tumble = gameObject.AddComponent<PlayerTumble>();
        tumble.playerAvatar = this;
    }
}

public class PlayerHealth : MonoBehaviour
{
    public int health = 100, maxHealth = 100;
}

public class PlayerTumble : MonoBehaviour
{
    public PlayerAvatar playerAvatar;
    public bool tumbleOverride;

    public void TumbleRequest(bool _isTumbling, bool _playerInput)
    {
        playerAvatar.isTumbling = _isTumbling;
    }
}

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    public float EnergyCurrent = 40f, EnergyStart = 40f;
    public bool toggleCrouch, JumpImpulse;
    public float InputDisableTimer, tumbleInputDisableTimer;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// An empty body in this stub, unlike the game, whose controller moves the player from input
    /// each frame, so EnergyCurrent, the crouch and jump flags and the input timers change here
    /// only when something sets them.
    /// </summary>
    private void Update()
    {
    }
}

public class PhysGrabber : MonoBehaviour
{
    public static PhysGrabber instance;

    public bool isLocal;
    public PhysGrabObject grabbedPhysGrabObject;
    public float physGrabBeamOverChargeFloat;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>While something is held, a valuable shows its value and an item its name.</summary>
    private void Update()
    {
        if (!grabbedPhysGrabObject)
            return;
        if (grabbedPhysGrabObject.isValuable)
            WorldSpaceUIValue.instance.Show(grabbedPhysGrabObject, (int)grabbedPhysGrabObject.GetComponent<ValuableObject>().dollarValueCurrent, false, default);
        else
            ItemInfoUI.instance.ItemInfoText(grabbedPhysGrabObject, grabbedPhysGrabObject.name, false);
    }
}

public class PhysGrabObject : MonoBehaviour
{
    public bool isValuable;
}

public class ValuableObject : MonoBehaviour
{
    public float dollarValueOriginal, dollarValueCurrent;
}

public class ItemBattery : MonoBehaviour
{
    public float batteryLife = 100f;
}

public class PhysGrabObjectImpactDetector : MonoBehaviour
{
    public ValuableObject valuableObject;

    private void Awake()
    {
        valuableObject = GetComponent<ValuableObject>();
    }

    /// <summary>The object breaks for good.</summary>
    public void DestroyObjectRPC(PhotonMessageInfo _info)
    {
        Destroy(gameObject);
    }
}

public class Map : MonoBehaviour
{
    public static Map Instance;

    public GameObject Wall1x1Object, Wall1x1DiagonalObject, Wall1x1CurveObject, Wall1x05Object, Wall1x05DiagonalObject,
        Wall1x05CurveObject, Wall1x025Object, Wall1x025DiagonalObject, Door1x1Object, Door1x05Object, Door1x1DiagonalObject,
        Door1x05DiagonalObject, Door1x2Object, Door1x1WizardObject, Door1x1ArcticObject, Door1x1MuseumObject, DoorBlockedObject,
        DoorBlockedWizardObject, DoorBlockedArcticObject, DoorDiagonalObject;
    public GameObject FloorObject1x1, FloorObject1x1Diagonal, FloorObject1x1Curve, FloorObject1x1CurveInverted, FloorObject1x05,
        FloorObject1x05Diagonal, FloorObject1x05Curve, FloorObject1x05CurveInverted, FloorObject1x025, FloorObject1x025Diagonal;
    public GameObject StairsObject, WallInactive, FloorInactive, WallTruck, FloorTruck, WallUsed, FloorUsed, RoomVolumeOutline,
        RoomVolume, ModulePrefab;

    /// <summary>Makes each map piece's prefab, and the map screen's background beside the map.</summary>
    private void Awake()
    {
        Instance = this;
        foreach (FieldInfo field in GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject prefab = this.AddChild(field.Name);
            if (field.Name == nameof(ModulePrefab))
                prefab.transform.AddChild<SpriteRenderer>("Graphic");
            else
                prefab.transform.AddChild<MeshRenderer>("Mesh");
            field.SetValue(this, prefab);
        }
        transform.parent.AddChild("Active").transform.AddChild("Player").transform.AddChild<MeshRenderer>("Background");
    }

    private void Start()
    {
    }

    /// <summary>Puts a custom entity (a shop item, a death head, ...) on the map in the given colour.</summary>
    public void AddCustom(MapCustom mapCustom, Color color)
    {
        var entity = this.AddChild<MapCustomEntity>("Map Custom Entity");
        entity.mapCustom = mapCustom;
        entity.spriteRenderer = entity.gameObject.AddComponent<SpriteRenderer>();
        entity.spriteRenderer.color = color;
    }
}

public class MapCustom : MonoBehaviour
{
    public Color color;

    private void Start()
    {
        Map.Instance.AddCustom(this, color);
    }
}

public class MapCustomEntity : MonoBehaviour
{
    public MapCustom mapCustom;
    public SpriteRenderer spriteRenderer;
}

public class MapValuable : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
    }

    private void Start()
    {
    }
}

public class MapBacktrack : MonoBehaviour
{
    public List<MapBacktrackPoint> points = new List<MapBacktrackPoint>();

    private void Awake()
    {
        for (int i = 0; i < 5; i++)
            points.Add(this.AddChild<MapBacktrackPoint>("Point"));
    }

    private void Start()
    {
    }
}

public class MapBacktrackPoint : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
    }
}

public class DirtFinderMapPlayer : MonoBehaviour
{
    public static DirtFinderMapPlayer Instance;

    private void Awake()
    {
        Instance = this;
        this.AddChild<SpriteRenderer>("Player Graphic");
    }
}

public class DirtFinderMapDoorTarget : MonoBehaviour
{
    private void Awake()
    {
        this.AddChild<MeshRenderer>("Door");
    }

    private void Start()
    {
    }
}

public class DirtFinderCounter : MonoBehaviour
{
    /// <summary>Makes the map screen's glow beside the counter.</summary>
    private void Awake()
    {
        transform.parent.AddChild<Light>("Light");
    }

    public void Update()
    {
    }
}
