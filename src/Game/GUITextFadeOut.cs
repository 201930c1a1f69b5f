using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VallaTra.Game
{
    /// <summary>
    /// Shows a message at full alpha and fades it out on unscaled time, so it also fades while
    /// game time is paused.
    /// </summary>
    public class GUITextFadeOut : MonoBehaviour
    {
        private const float FadeDuration = 2f;

        [SerializeField] private Text text;

        private float timeLeft;

        public void WriteRealtime(string message)
        {
            bool fading = timeLeft > 0f;
            this.text.text = message;
            timeLeft = FadeDuration;
            SetAlpha(1f);
            // A running fade picks up the restored time instead of a second one starting.
            if (!fading) StartCoroutine(FadeOut());
        }

        private IEnumerator FadeOut()
        {
            while (timeLeft > 0f)
            {
                yield return null;
                timeLeft -= Time.unscaledDeltaTime;
                SetAlpha(Math.Max(0f, timeLeft / FadeDuration));
            }
        }

        private void SetAlpha(float alpha)
        {
            var color = this.text.color;
            this.text.color = new Color(color.r, color.g, color.b, alpha);
        }
    }
}
