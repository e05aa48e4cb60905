/*
 * Profile picker that shows each player id in a fixed set of text labels and outlines the selected
 * one. The user can switch, create or delete profiles from it. Clicks arrive as a tk2dUIItem and
 * are mapped back to their label through a dictionary built in Start. Delete asks through
 * ConfirmPanel, whose Yes and No callbacks return here, and OK saves Player and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class PlayersPanel : wqWindowCustomClip
    {
        public List<tk2dTextMesh> playersElements;
        public List<GameObject> elementsBorders;

        [SerializeField] tk2dSpriteButton buttonNew;
        [SerializeField] tk2dSpriteButton buttonDelete;

        /// <summary>
        /// Maps each label's tk2dUIItem to that label, so a click can read the id the label shows.
        /// </summary>
        Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

        void Start()
        {
            // cache all text labels
            cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();
            foreach (var element in playersElements)
            {
                // Each label must carry its own tk2dUIItem, because a repeated key makes
                // Dictionary.Add throw.
                cachedPlayerLabels.Add(element.GetComponent<tk2dUIItem>(), element);
            }
        }

        protected override void OnStartShow()
        {
            base.OnStartShow();

            // The list is rebuilt first and the buttons second, both from the current Ids.
            UpdateList();
            UpdateButtons();
        }

        void UpdateList()
        {
            // hide all first
            int i = 0;
            for (i = 0; i < playersElements.Count; i++)
            {
                playersElements[i].gameObject.SetActive(false);
            }

            i = 0;
            // Ids fill the labels in order, so there must be at least as many labels as ids; the
            // limit of 6 in UpdateButtons supports that.
            foreach (var id in Player.Instance.Ids)
            {
                if (i < Player.Instance.Ids.Count)
                {
                    playersElements[i].gameObject.SetActive(true);
                    playersElements[i].text = id;

                    // Only the label equal to SelectedId keeps its border visible.
                    elementsBorders[i].SetActive(playersElements[i].text.Equals(Player.Instance.SelectedId));
                }
                else
                {
                    playersElements[i].gameObject.SetActive(false);
                }

                i++;
            }
        }

        void UpdateButtons()
        {
            // With 6 profiles New is disabled, and with one profile Delete is disabled, so the
            // last profile cannot be removed from here.
            if (Player.Instance.Ids.Count >= 6)
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }

            if (Player.Instance.Ids.Count <= 1)
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
        }

        public void OnPlayerElement_Clicked(tk2dUIItem item)
        {
            // Clicking the profile that is already selected does nothing.
            if (Player.Instance.SelectedId.Equals(cachedPlayerLabels[item].text)) return;

            Player.I.SelectPlayer(cachedPlayerLabels[item].text);
            UpdateList();
        }

        public void OnButtonOk_Clicked()
        {
            Player.Instance.Save();
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnButtonCreate_Clicked()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }

        public void OnButtonDelete_Clicked()
        {
            // Matches the Delete button rule, so the last profile is never removed.
            if (Player.Instance.Ids.Count == 1) return;

            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_delete_player");
            // SelectedId is inserted at the format placeholder of the localized confirm text.
            GUIPanelsParams.confirmBody  = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId);
            GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
            GUIPanelsParams.OnConfirmNo  = OnDeleteConfirm_No;

            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("ConfirmPanel", true, true, true);
        }

        public void OnDeleteConfirm_Yes()
        {
            // The window returns to this panel first. Then the selected profile is deleted, and
            // the labels and buttons are rebuilt from the new Ids.
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);

            Player.I.DeletePlayer();
            UpdateList();
            UpdateButtons();
        }

        public void OnDeleteConfirm_No()
        {
            wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
        }
    }
}
