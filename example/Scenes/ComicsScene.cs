using UnityEngine;
using UnityEngine.Events;

namespace TimeManagerEngine.Example
{
	public static partial class Scenes
	{
		static void Comics1() => ScrolledComics(1, 4);
		static void Comics2() => ScrolledComics(2, 3);
		static void Comics3() => ScrolledComics(3, 3);
		static void Comics4() => ScrolledComics(4, 3);
		static void Comics5() => ScrolledComics(5, 3);
		static void Comics6() => AnimatedComics(6, 3);
		static void Comics7() => AnimatedComics(7, 3);

		// The first comics: blank panels side by side that the next button scrolls through, then the game goes on.
		static void ScrolledComics(int number, int panelCount)
		{
			var root = Kit.Obj("Comics");
			var wndManager = WindowsRoot(root);

			var manager = Kit.Obj("ComicsManager", root).AddComponent<ComicsManager>();
			Kit.Set(manager, "windowManager", wndManager);
			Kit.Set(manager, "shadowScene", Kit.Obj("ShadowScene", root, false).AddComponent<tk2dSprite>());
			var holder = Kit.Obj("Panels", root);
			Kit.Set(manager, "panelsHolder", holder);
			var panels = new GameObject[panelCount];
			for (int i = 0; i < panelCount; i++)
			{
				panels[i] = ComicsPanel(holder, number, i, panelCount, true);
				panels[i].transform.localPosition = new Vector3(i * 1600f, 0f, 0f);
			}
			Kit.Set(manager, "panels", panels);
			Kit.Set(manager, "lastTextMesh", Kit.Text("LastText", panels[panelCount - 1]));

			Kit.Button("ButtonNext", BottomPanel(root, manager), manager, "OnButton_Next").gameObject.AddComponent<ButtonSound>();
			NewPlayerWindow(wndManager.gameObject);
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
				var go = ComicsPanel(root, number, i, panelCount, i == 0);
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

		// A blank panel with a caption that tells which it is.
		static GameObject ComicsPanel(GameObject parent, int number, int index, int count, bool active)
		{
			var go = Kit.Obj("Panel" + (index + 1), parent, active);
			go.AddComponent<tk2dSprite>();
			Kit.Text("Caption", go).text = "Comics " + number + ", panel " + (index + 1) + " of " + count;
			return go;
		}
	}
}
