/*
 * Runs the comic intro. It fades in from black, scrolls a strip of panels one step per Next click,
 * and on the last panel fades to black and loads the Loader scene with the next scene chosen.
 * Start measures the step between panels and starts FadeIn. OnButton_Next either starts IE_Scroll
 * or, at the end, FadeOut. isAnimate blocks clicks while a scroll runs, so currIndex advances once
 * per finished step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ComicsManager : wqLocalSingletonBehaviour<ComicsManager>
	{
		[SerializeField] private wqWindowManager windowManager;
		[SerializeField] private Animation bottomPanelAnim;
		[SerializeField] private tk2dSprite shadowScene;
		[SerializeField] private GameObject panelsHolder;
		[SerializeField] private GameObject[] panels;
		[SerializeField] private tk2dTextMesh lastTextMesh;
		int currIndex = 0;
		Vector3 currPos = Vector3.zero;
		Vector3 nextPos = Vector3.zero;
		Vector3 offPos = Vector3.zero;
		bool isAnimate = false;
		void Start()
		{
			if(panels.Length > 1)
			{
				// The step is the x gap between the first two panels: panels at 0 and 1600 give
				// -1600. With fewer than two panels the step stays zero and Next goes straight to
				// FadeOut.
				offPos.x = panels[0].transform.localPosition.x - panels[1].transform.localPosition.x;
			}

			#region MUSIC
			AudioManager.I.PlayMusic(AudioClipId.music_comics);
			#endregion

			
			StartCoroutine(FadeIn());
		}

		public void OnButton_Next()
		{
			if(isAnimate) return;
			
			if(currIndex >= panels.Length - 1)
			{
				windowManager.HideAll();
				StartCoroutine(FadeOut(0));
			}
			else
			{
				StartCoroutine(IE_Scroll());
			}
		}

		IEnumerator IE_Scroll()
		{
			isAnimate = true;
			currIndex ++;
			
			currPos = panelsHolder.transform.localPosition;
			nextPos = currPos + offPos;
			
			// Moves left at 1600 units per second of GUI time and clamps at the target, so a -1600
			// step takes about one second; the clamp expects a negative step.
			while(currPos.x != nextPos.x)
			{
				currPos.x	-= 1600 * AppTimer.I.guiDTime;
				currPos.x = Mathf.Max(currPos.x, nextPos.x);
				panelsHolder.transform.localPosition = currPos;
				yield return 0;
			}
			
			isAnimate = false;
		}
		
		IEnumerator FadeIn()
		{
			Color col = new Color(0,0,0,1);
			shadowScene.color = col;
			
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_show");
			
			while(col.a > 0)
			{
				shadowScene.color = col;
				// Alpha falls from 1 to 0 at 1.5 per second, which takes about 0.67 seconds.
				col.a = Mathf.Max (0, col.a-1.5f * Time.deltaTime);
				yield return 0;
			}
			
			shadowScene.gameObject.SetActive(false);
			
			#region Userinterface
			if (string.IsNullOrEmpty(Player.Instance.SelectedId))
			{
				windowManager.ShowWnd("NewPlayerPanel");
			}
			#endregion
		}

		IEnumerator FadeOut(int mode)
		{
			Color col = new Color(0,0,0,0);

			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");
			
			while(col.a < 1)
			{
				shadowScene.color = col;
				col.a = Mathf.Min (1, col.a+2 * Time.deltaTime);
				yield return 0;
			}

			#region StartGame
			// First-time players and level 49 go to MetaMap; other cases go to Game_temp.
			if(Player.I.MaxAvailableLevel == 1)
			{
				Player.I.NextScene = "MetaMap";
			}
			else if(Player.I.CurrentLevel == 49)
			{
				Player.I.NextScene = "MetaMap";
			}
			else
			{
				Player.I.NextScene = "Game_temp";
			}

			Application.LoadLevel("Loader");
			#endregion
		}
	}
}
