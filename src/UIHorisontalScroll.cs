/*
 * Pages through a row of sprites with previous and next buttons. The index decides which sprite is
 * visible, while cur, pre and next track its neighbours.
 */
using TimeManagerEngine;
using UnityEngine;

public class UIHorisontalScroll : MonoBehaviour
{
	[SerializeField] private SpriteRenderer[] ArtListEn;
	private SpriteRenderer[] ArtList;
	[SerializeField]
	private tk2dSpriteButton nextSlideButton;

	[SerializeField]
	private tk2dSpriteButton preSlideButton;

	public Vector3 Center;

	public Vector3 Left;

	public Vector3 Right;

	private int IteratorCur = 0;

	private int IteratorMAX = 0;

	//Current picture
	SpriteRenderer cur;

	//The next picture.
	SpriteRenderer next;

	//The picture before.
	SpriteRenderer pre;

	void Awake()
	{
		ArtList = ArtListEn;
		// Needs at least one sprite: an empty array leaves IteratorMAX at -1, and ArtList[0]
		// throws.
		IteratorMAX = ArtList.Length - 1;
		IteratorCur = 0;
		cur = ArtList[IteratorCur];
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		preSlideButton.gameObject.SetActive(IteratorCur > 0);
		nextSlideButton.gameObject.SetActive(IteratorCur < IteratorMAX);
	}

	//Move to the next picture
	public void OnNextButton_Clicked()
	{
		if(IteratorCur < IteratorMAX)
		{
			pre = cur;
			cur = next;
			IteratorCur++;
			UpdateButtons();
			// UpdateButtons has just shown the next button only if another slide exists, so
			// IteratorCur + 1 is in range here.
			if(nextSlideButton.gameObject.activeSelf)
			{
				next = ArtList[IteratorCur + 1];
			}
			else
			{
				next = null;
			}
		}
	}

	//Move back
	public void OnPreButton_Clicked()
	{
		if(IteratorCur > 0)
		{
			next = cur;
			cur = pre;
			IteratorCur--;
			UpdateButtons();
			if(preSlideButton.gameObject.activeSelf)
			{
				pre = ArtList[IteratorCur - 1];
			}
			else
			{
				pre = null;
			}
		}
	}

	public void Update()
	{
		// Every frame this hides all sprites and shows only the one at IteratorCur.
		foreach (SpriteRenderer spriteRenderer in ArtList)
		{
			spriteRenderer.gameObject.SetActive(false);
		}
		ArtList[IteratorCur].gameObject.SetActive(true);
	}
}
