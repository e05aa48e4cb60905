/*
 * Moves a cloud to the right across the sky, and once it passes x 2000 it respawns to the left at
 * a new height.
 */
using UnityEngine;

namespace TimeManagerEngine
{
public class SkyCloud : MonoBehaviour {

    public tk2dSpriteCollectionData cloudAtlas;
    public tk2dBaseSprite cloudSprite;

    public int index = 1;
    private float speed;
    private Vector3 pos = Vector3.zero;

	// Use this for initialization
	void Start ()
    {
        pos = transform.position;
        Init(false);
	}

    /// <summary>
    /// index sets the speed: 2 gives 50, 3 gives 70, 4 gives 90, and any other value gives 30.
    /// Start passes false, so the cloud keeps its placed position.
    /// </summary>
    public void Init(bool isChangePos = true)
    {
        speed = 30.0f;

        if (index == 2)
        {
            speed = 50.0f;
        }
        else if (index == 3)
        {
            speed = 70.0f;
        }
        else if (index == 4)
        {
            speed = 90.0f;
        }

        if (!isChangePos)
        {
            return;
        }

        pos.x = Random.Range(-1700.0f, -3700.0f);

        // Indices below 3 use the lower band from 220 to 420; the others use 450 to 650.
        if (index < 3)
        {
            pos.y = Random.Range(220.0f, 420.0f);
        }
        else
        {
            pos.y = Random.Range(450.0f, 650.0f);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // At speed 50, a cloud that starts at -3700 needs 5700 / 50 = 114 units of guiDTime to
        // reach 2000.
        pos.x += speed * TimeManagerEngine.wqGlobalSingletonBehaviour<TimeManagerEngine.AppTimer>.Instance.guiDTime;
        transform.position = pos;

        if (pos.x >= 2000.0f)
        {
            Init(true);
        }
	}
}
}
