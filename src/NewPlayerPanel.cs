/*
 * Dialog for a new profile: it checks the typed name, creates the profile through
 * Player.I.AddPlayer, and returns to the profiles list or simply closes if no profile existed yet.
 * Errors are shown through MessagePanel, with this panel's reopen handler passed as the OK action,
 * so the dialog comes back with an empty input.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class NewPlayerPanel : wqWindowCustomClip
    {
        [SerializeField] tk2dSpriteButton cancelButton;
        [SerializeField] tk2dUITextInput nameInput;

        bool isFirstLaunch;

        protected override void Awake()
        {
            base.Awake();

            // Placeholder text shown while the input is empty. It is set once, when the panel
            // wakes.
            nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
        }

        protected override void OnStartShow()
        {
            // если это самый первый старт игры, то кнопка отмены всегда выключена
            nameInput.Text = string.Empty;

            // isFirstLaunch also decides where a successful OK goes afterwards.
            if (Player.Instance.Ids.Count <= 0)
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                isFirstLaunch = true;
            }
            else
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                isFirstLaunch = false;
            }

            // The base show logic runs only after the input and the cancel state are set up.
            base.OnStartShow();
        }

        public void OnButtonOk_Clicked()
        {
            // Surrounding spaces are trimmed, so an input of only spaces counts as empty, and a
            // name typed with extra spaces is compared in its trimmed form.
            var newName = nameInput.Text.Trim();
            if (string.IsNullOrEmpty(newName))
            {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody  = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
                // OnMessageOk_Clicked is handed over as the OK action, so confirming the error
                // reopens this panel.
                GUIPanelsParams.OnMessageOk  = OnMessageOk_Clicked;

                wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);
            }
            else if (Player.Instance.Ids.Contains(newName))
            {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody  = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
                GUIPanelsParams.OnMessageOk  = OnMessageOk_Clicked;

                wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);
            }
            else
            {
                Player.I.AddPlayer(newName);

                // For the first profile the dialog just closes. Otherwise it goes back to the
                // list, which shows the new entry.
                if (isFirstLaunch)
                {
                    wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
                    isFirstLaunch = false;
                }
                else
                {
                    wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
                }
            }
        }

        public void OnButtonCancel_Clicked()
        {
            wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
        }

        public void OnMessageOk_Clicked()
        {
            wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true, true, true);
        }
    }
}
