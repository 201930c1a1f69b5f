using UnityEngine;

namespace VallaTra.Game
{
    /// <summary>
    /// Stops and restarts game time; unscaled time keeps running for menus.
    /// </summary>
    public class GameTimeController : MonoBehaviour
    {
        public void Pause()
        {
            Time.timeScale = 0f;
        }

        public void Resume()
        {
            Time.timeScale = 1f;
        }
    }
}
