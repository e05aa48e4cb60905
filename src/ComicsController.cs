/*
 * Steps through a sequence of animated comic panels. It opens a panel by setting the Animator bool
 * IsOpened and closes the previous one, then fires a UnityEvent once the last panel is passed.
 * Opening a panel disables the tk2d UI manager, and closing a panel or changing scene enables it
 * again. ChangeScene picks the next scene from the player's level progress and then loads the
 * Loader scene.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine
{
    public class ComicsController : MonoBehaviour
    {
        private const string kIsOpenedBoolName = "IsOpened";
        [SerializeField] private Animator[] m_ComicsObjects;
        [SerializeField] private UnityEvent m_OnComicsFinished;

        /// <summary>
        /// Index of the panel currently shown, starting at 0; ChangeComics closes this index before
        /// advancing.
        /// </summary>
        private int m_CurrentComics;

        private void Awake()
        {
            if (Application.loadedLevelName.Contains("Comics"))
            {
                AudioManager.I.PlayMusic(AudioClipId.music_comics);
            }
        }

        public void OpenPanel(Animator targetAnimator)
        {
            System.Diagnostics.Debug.Assert(targetAnimator != null);
            if (targetAnimator.gameObject.activeInHierarchy == false)
            {
                targetAnimator.gameObject.SetActive(true);
            }
            targetAnimator.SetBool(kIsOpenedBoolName, true);

            if (tk2dUIManager.Instance__NoCreate)
            {
                tk2dUIManager.Instance.enabled = false;
            }
        }

        public void ClosePanel(Animator targetAnimator)
        {
            System.Diagnostics.Debug.Assert(targetAnimator != null);
            targetAnimator.SetBool(kIsOpenedBoolName, false);
            if (tk2dUIManager.Instance__NoCreate)
            {
                tk2dUIManager.Instance.enabled = true;
            }
        }

        public void ChangeComics()
        {
            // Covers an index already past the end, such as an empty array: 0 > -1, so the event
            // fires without indexing the array.
            if (m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }
            ClosePanel(m_ComicsObjects[m_CurrentComics]);
            ++m_CurrentComics;

            // With 3 panels, closing index 2 gives 3 > 2, so the event fires instead of opening a
            // panel.
            if (m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }
            if (m_CurrentComics < m_ComicsObjects.Length)
            {
                OpenPanel(m_ComicsObjects[m_CurrentComics]);
            }
        }

        public void OnButtonClick()
        {
            AudioManager.I.PlaySound(AudioClipId.sound_btn_click);
        }

        public void ChangeScene()
        {
            // A stored value of 0 means the extras map has not been opened yet.
            int optID_extras_open = PlayerPrefs.GetInt("is_extras_map_opened", 0);
            if (Player.I.MaxAvailableLevel == 1 || Player.I.CurrentLevel == 14 || Player.I.CurrentLevel == 25 || Player.I.CurrentLevel == 26 || Player.I.CurrentLevel == 32 || Player.I.CurrentLevel == 49 || Player.I.CurrentLevel == 50)
                Player.I.NextScene = "MetaMap";
            else if (Player.I.CurrentLevel == 51 && optID_extras_open == 0)
            {
                // On the first arrival at level 51 the flag is stored, so this branch runs only
                // once.
                PlayerPrefs.SetInt("is_extras_map_opened", 1);
                Player.I.NextScene = "MetaMapCE";
            }
            else if ((Player.I.CurrentLevel == 51 && optID_extras_open == 1) || Player.I.CurrentLevel >= 51)
                Player.I.NextScene = "MetaMapCE";
            else
                Player.I.NextScene = "Game_temp";

            if (tk2dUIManager.Instance__NoCreate)
            {
                tk2dUIManager.Instance.enabled = true;
            }
            // The target scene is held in Player.I.NextScene, and Loader is loaded instead of the
            // target itself.
            Application.LoadLevel("Loader");
        }
    }
}
