// Stand-in for the ad network's rewarded-video button: no ad is shown; a click on its button
// counts as a fully watched video and pays the reward that was set.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Vallatra.Ad
{
    public class RewardVideoButton : MonoBehaviour
    {
        [SerializeField] private Button button;

        private Action reward;

        public void SetReward(Action reward)
        {
            this.reward = reward;
        }

        private void Awake()
        {
            button.onClick.AddListener(() => reward?.Invoke());
        }
    }
}
