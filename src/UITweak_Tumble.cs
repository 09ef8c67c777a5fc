/*
 * Pushes the configured colors, frame rate and intro and outro speeds into TumbleUI every frame.
 * Start is a coroutine that waits for the level generator to finish before claiming the single
 * instance. If the object has no TumbleUI, Start removes the whole object. Update does nothing
 * until Start has got that far.
 */
using HarmonyLib;
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_Tumble : MonoBehaviour
    {
        public const string hexColorExitLight = "#ffb20050";
        public const string hexColorExitDark = "#ffb20032";
        public const string hexColorStunnedLight = "#ff000050";
        public const string hexColorStunnedDark = "#ff000032";

        public static UITweak_Tumble instance;

        TumbleUI tumbleUI;
        bool init;

        IEnumerator Start()
        {
            // Until this completes, init stays false and Update returns early.
            yield return new WaitUntil(() => LevelGenerator.Instance.Generated);

            if (instance != null)
            {
                Destroy(this);

                yield break;
            }

            instance = this;

            tumbleUI = GetComponent<TumbleUI>();
            if (tumbleUI == null)
            {
                // Destroys the whole game object, not just this component.
                Destroy(gameObject);

                yield break;
            }

            init = true;
        }

        void Update()
        {
            if (!init)
                return;

            tumbleUI.canExitColor1 = Helpers.ToColor(Plugin.TumbleUIColorExitLight.Value, hexColorExitLight);
            tumbleUI.canExitColor2 = Helpers.ToColor(Plugin.TumbleUIColorExitDark.Value, hexColorExitDark);
            tumbleUI.canNotExitColor1 = Helpers.ToColor(Plugin.TumbleUIColorStunnedLight.Value, hexColorStunnedLight);
            tumbleUI.canNotExitColor2 = Helpers.ToColor(Plugin.TumbleUIColorStunnedDark.Value, hexColorStunnedDark);
            // Converts frames per second into seconds per frame, so 12 gives about 0.083; the
            // float cast avoids integer division, and 0 gives infinity.
            tumbleUI.updateTime = 1/(float)Plugin.TumbleUIFrameRate.Value;
            tumbleUI.introSpeed = Plugin.TumbleUIInSpeed.Value;
            tumbleUI.outroSpeed = Plugin.TumbleUIOutSpeed.Value;
        }
    }
}
