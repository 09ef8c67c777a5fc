// Stand-in for the Goop Upgrades plugin: its plugin entry, the player's shield and the shield's
// HUD element (slash coloured "blue" inline).
using BepInEx;
using TMPro;
using UnityEngine.UI;

namespace GoopUpgrades
{
    [BepInPlugin("GoopSwagger.GoopUpgrades", "GoopUpgrades", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
    }

    public class PlayerShield : UnityEngine.MonoBehaviour
    {
        public int shieldValue, shieldMax;
    }

    public class ShieldUI : SemiUI
    {
        public TextMeshProUGUI textEnergyMax;

        protected override void Awake()
        {
            base.Awake();
            textEnergyMax = this.AddChild<TextMeshProUGUI>("ShieldMax");
            this.AddChild<Image>("ShieldIcon");
        }

        private void Start()
        {
        }

        private void Update()
        {
            PlayerShield shield = PlayerAvatar.instance.GetComponent<PlayerShield>();
            Text.text = shield.shieldValue.ToString();
            textEnergyMax.text = "<b><color=blue>/</color></b>" + shield.shieldMax;
            SemiUIFlash();
        }
    }
}
