/*
 * Fills a UI dropdown with the effect names from the shooter's bullet data and passes the chosen
 * index to the shooter as its Index. The A and D keys step the selection down or up, and a sound
 * plays when a clip is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace MasterStylizedProjectile
{
    public class ParticleDropdownController : MonoBehaviour
    {
        public BulletShooter shooter;
        public Dropdown dropdown;
        public AudioClip changeClip;
        private AudioSource audio;
        void Start()
        {
            dropdown = GetComponent<Dropdown>();
            RefreshDropdown();
            dropdown.onValueChanged.AddListener(OnSelect);
            audio = gameObject.AddComponent<AudioSource>();
            if (changeClip != null) audio.clip = changeClip;
        }
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                // The Dropdown value setter clamps to the option range, so pressing A on the first
                // entry keeps the index at 0.
                dropdown.value -= 1;
                OnSelect(dropdown.value);
                if (changeClip != null) audio.Play();
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                dropdown.value += 1;
                OnSelect(dropdown.value);
                if (changeClip != null) audio.Play();
            }
        }
        public void RefreshDropdown()
        {
            dropdown.ClearOptions();
            List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
            for (int i = 0; i < shooter.datas.Effects.Count; i++)
            {
                // Option i names Effects[i], so a selected dropdown index can be used directly as
                // the shooter's Index.
                options.Add(new Dropdown.OptionData(shooter.datas.Effects[i].EffectName));
            }
            dropdown.AddOptions(options);
        }
        public void OnSelect(int index)
        {
            shooter.Index = index;
        }
    }
}
