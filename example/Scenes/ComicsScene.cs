using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		static void Comics1()
		{
			ScrolledComics(1, 4);
		}

		static void Comics2()
		{
			ScrolledComics(2, 3);
		}

		static void Comics3()
		{
			ScrolledComics(3, 3);
		}

		static void Comics4()
		{
			ScrolledComics(4, 3);
		}

		static void Comics5()
		{
			ScrolledComics(5, 3);
		}

		static void Comics6()
		{
			AnimatedComics(6, 3);
		}

		static void Comics7()
		{
			AnimatedComics(7, 3);
		}

		// The first comics: blank panels side by side that the next button scrolls through, then the game goes on.
		static void ScrolledComics(int number, int panelCount)
		{
			var root = Kit.Obj("Comics");
			var windows = Kit.Obj("Windows", root);
			var wndManager = windows.AddComponent<wqWindowManager>();
			windows.AddComponent<wqSingleWindowManager>();

			var manager = Kit.Obj("ComicsManager", root).AddComponent<ComicsManager>();
			Kit.Set(manager, "windowManager", wndManager);
			Kit.Set(manager, "shadowScene", Kit.Obj("ShadowScene", root, false).AddComponent<tk2dSprite>());
			var holder = Kit.Obj("Panels", root);
			Kit.Set(manager, "panelsHolder", holder);
			var panels = new GameObject[panelCount];
			for (int i = 0; i < panelCount; i++)
			{
				panels[i] = Kit.Obj("Panel" + (i + 1), holder, i * 1600f, 0f);
				panels[i].AddComponent<tk2dSprite>();
				Kit.Text("Caption", panels[i]).text = "Comics " + number + ", panel " + (i + 1) + " of " + panelCount;
			}
			Kit.Set(manager, "panels", panels);
			Kit.Set(manager, "lastTextMesh", Kit.Text("LastText", panels[panelCount - 1]));

			var bottom = Kit.Obj("BottomPanel", root);
			Kit.Set(manager, "bottomPanelAnim", Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide"));
			Kit.Button("ButtonNext", bottom, manager, "OnButton_Next").gameObject.AddComponent<ButtonSound>();

			var newPlayer = Kit.Obj("NewPlayerPanel", windows, false);
			Kit.Anim(newPlayer, "Show", "Hide");
			var panel = newPlayer.AddComponent<NewPlayerPanel>();
			Kit.Set(panel, "cancelButton", Kit.Button("ButtonCancel", newPlayer, panel, "OnButtonCancel_Clicked", true).GetComponent<tk2dSpriteButton>());
			Kit.Set(panel, "nameInput", Kit.Obj("NameInput", newPlayer).AddComponent<tk2dUITextInput>());
			Kit.Button("ButtonOk", newPlayer, panel, "OnButtonOk_Clicked");
		}

		// The later comics: panels that open one after another as the next button is pressed, then the game goes on.
		// A panel's opening clip keeps the buttons off until it ends.
		static void AnimatedComics(int number, int panelCount)
		{
			var root = Kit.Obj("Comics");
			Kit.Obj("UIManager", root).AddComponent<tk2dUIManager>();
			var controller = Kit.Obj("ComicsController", root).AddComponent<ComicsController>();

			var animators = new Animator[panelCount];
			for (int i = 0; i < panelCount; i++)
			{
				var go = Kit.Obj("Panel" + (i + 1), root, i == 0);
				go.AddComponent<tk2dSprite>();
				Kit.Text("Caption", go).text = "Comics " + number + ", panel " + (i + 1) + " of " + panelCount;
				var animator = go.AddComponent<Animator>();
				animator.AddClip("Open", 0.5f, false, new AnimationEvent(0f, "PanelStartOpenEvent"), new AnimationEvent(0.5f, "PanelEndOpenEvent"));
				animator.AddTransition("IsOpened", "Open");
				var events = go.AddComponent<AnimatorEvents>();
				var endOpen = new UnityEvent();
				endOpen.AddListener(() => tk2dUIManager.Instance.enabled = true);
				Kit.Set(events, "m_OnEndOpen", endOpen);
				Kit.Fill(events);
				animators[i] = animator;
			}
			Kit.Set(controller, "m_ComicsObjects", animators);
			var finished = new UnityEvent();
			finished.AddPersistentListener(controller, "ChangeScene");
			Kit.Set(controller, "m_OnComicsFinished", finished);

			var next = Kit.Button("ButtonNext", root, controller, "ChangeComics");
			next.OnClick += controller.OnButtonClick;
		}
	}
}
