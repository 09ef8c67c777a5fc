// Stand-in for the Walkie Talkie plugin: its plugin entry, and the walkie's battery UI that its
// controller creates.
using BepInEx;
using UnityEngine;
using UnityEngine.UI;

namespace Omni.WalkieTalkie.WalkieTalkiePlugin
{
    [BepInPlugin("omni.repo.walkietalkie", "WalkieTalkie", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
    }

    public class WalkieBatteryUI : MonoBehaviour
    {
        private void Awake()
        {
            this.AddChild<Image>("Frame");
            this.AddChild<Image>("Charge");
        }
    }

    public class WalkieController : MonoBehaviour
    {
        private WalkieBatteryUI _batteryUi;

        public void TryCreateBatteryUi()
        {
            if (!_batteryUi)
                _batteryUi = this.AddChild<WalkieBatteryUI>("Battery UI");
        }
    }
}
