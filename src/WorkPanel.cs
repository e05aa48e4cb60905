/*
 * Writes a TimeSpan to the label as MM:SS after adding one second, so 59.4 seconds shows 01:00.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    public class WorkPanel : MonoBehaviour
    {
        [SerializeField]
        tk2dTextMesh timerLabel;

        public void UpdateTimer(System.TimeSpan t)
        {
            t += TimeSpan.FromSeconds(1);
            timerLabel.text = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
    }
}
