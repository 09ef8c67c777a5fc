/*
 * Recolors the tumble wings HUD. The bar's color follows the wings timer every frame, while the
 * holder text and wing images are recolored on a fixed five-second cycle. Start keeps one live
 * instance and caches TumbleWingsUI. Update waits until the upgrade logic is assigned, then runs
 * Setup once to find the child graphics and start the cycle, and OnDestroy stops that cycle.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_TumbleWings : MonoBehaviour
    {
        public const string hexColorWing = "#0065ff";
        public const string hexColorHolder = "#00beff";
        public const string hexColorBar = "#00bbff";

        public static UITweak_TumbleWings instance;

        TumbleWingsUI tumbleWingsUI;

        TextMeshProUGUI[] holder;
        RawImage[] wings;
        RawImage bar;

        /// <summary>
        /// Makes Setup run only once, so the lookups and the coroutine are not repeated.
        /// </summary>
        bool setup;

        Coroutine coroutine;

        void Start()
        {
            if (instance != null)
            {
                Destroy(this);

                return;
            }

            instance = this;

            tumbleWingsUI = GetComponent<TumbleWingsUI>();
        }

        void OnDestroy()
        {
            if (coroutine != null)
                StopCoroutine(coroutine);
        }

        void Setup()
        {
            if (setup)
                return;

            setup = true;

            holder = new TextMeshProUGUI[]
            {
                transform.Find("Bar/Holder Left").gameObject.GetComponent<TextMeshProUGUI>(),
                transform.Find("Bar/Holder Right").gameObject.GetComponent<TextMeshProUGUI>()
            };

            // The true argument lets each wing image be found even while it is inactive.
            wings = new RawImage[]
            {
                transform.Find("Bar/Wing Left").gameObject.GetComponentInChildren<RawImage>(true),
                transform.Find("Bar/Wing Right").gameObject.GetComponentInChildren<RawImage>(true)
            };

            bar = transform.Find("Bar/Tumble Wings Bar").gameObject.GetComponent<RawImage>();

            // letting it be applied every x seconds
            coroutine = StartCoroutine(Change());
        }

        void Update()
        {
            if (!tumbleWingsUI.itemUpgradePlayerTumbleWingsLogic)
                return;

            Setup();

            // While the timer is zero or below, the bar keeps whatever color it last had.
            if (tumbleWingsUI.itemUpgradePlayerTumbleWingsLogic.tumbleWingTimer <= 0)
                return;

            // setting via update since it's dynamic
            Color startColor = Helpers.ToColor(Plugin.TumbleWingUIBarColorStart.Value, hexColorBar);
            // Color.Lerp clamps its factor, so a timer of 1 or more gives startColor, and 0.25
            // gives a color one quarter of the way from endColor to startColor.
            Color endColor = Helpers.ToColor(Plugin.TumbleWingUIBarColorEnd.Value, hexColorBar);

            // ideally would reverse this, but since the bar is curved at the start rather than end, look like a dip
            bar.color = Color.Lerp(endColor, startColor, tumbleWingsUI.itemUpgradePlayerTumbleWingsLogic.tumbleWingTimer);
        }

        IEnumerator Change()
        {
            while (true)
            {
                // The wait comes first, so the first recolor lands five seconds after Setup.
                yield return new WaitForSeconds(5);

                foreach (TextMeshProUGUI h in holder)
                {
                    h.color = Helpers.ToColor(Plugin.TumbleWingUIHolderColor.Value, hexColorHolder);
                }

                foreach (RawImage w in wings)
                {
                    w.color = Helpers.ToColor(Plugin.TumbleWingUIWingColor.Value, hexColorWing);
                }
            }
        }
    }
}
