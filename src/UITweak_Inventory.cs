/*
 * Recolors one inventory slot's background and its two number labels every frame from plugin
 * settings. Start caches the slot's RawImage and finds each label by name, falling back to a fixed
 * child index when the name is absent. Update then recolors only the references that were found,
 * so a missing piece is skipped rather than touched.
 */
using HarmonyLib;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RepoHUDTweaks
{
    public class UITweak_Inventory : MonoBehaviour
    {
        public const string colorSlotBg = "#00000064";
        public const string colorSlotOccupiedText = "#ffffff";
        public const string colorSlotText = "#5e5e5e";

        public InventorySpot isp;
        public RawImage bg;
        public TextMeshProUGUI num;
        public TextMeshProUGUI numOccupied;

        void Start()
        {
            isp = GetComponent<InventorySpot>();
            bg = GetComponent<RawImage>();
            
            // Empty-slot label: looked up by name, else taken as the second child.
            Transform _num = transform.Find("No Item");
            if (!_num)
            {
                _num = transform.GetChild(1);
            }

            num = _num.GetComponent<TextMeshProUGUI>();

            // Occupied-slot label: tries two names in turn, then takes the third child.
            Transform _numOccupied = transform.Find("Numbers");
            if (!_numOccupied)
            {
                _numOccupied = transform.Find("Numbers (1)");
            }
            if (!_numOccupied)
            {
                _numOccupied = transform.GetChild(2);
            }

            numOccupied = _numOccupied.GetComponent<TextMeshProUGUI>();
        }

        void Update()
        {
            if (bg)
            {
                bg.color = Helpers.ToColor(Plugin.InventorySlotBgColor.Value, colorSlotBg);
            }

            if (num)
            {
                num.color = Helpers.ToColor(Plugin.InventorySlotNumColor.Value, colorSlotText);
            }
            
            if (numOccupied)
            {
                numOccupied.color = Helpers.ToColor(Plugin.InventorySlotNumOccupiedColor.Value, colorSlotOccupiedText);
            }
        }
    }
}
