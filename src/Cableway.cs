/*
 * Runs a pair of cable car stations linked by a shared additionalInfo_1 value. Stations find each
 * other through a static list of unpaired stations as they initialize, whatever order they come
 * in. Restore lights up both stations and starts a cabin that shuttles between them. Units that
 * enter are hidden and paused in a waiting list, then moved to the opposite station when the cabin
 * reaches the matching end.
 */
namespace TimeManagerEngine
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class Cableway : BaseBuilding
	{
		[HideInInspector]
		public bool isActivated;

        public GameObject Cabin;

        [SerializeField]
        private GameObject _cabineParticle;

        [SerializeField]
        private Transform _particleToLeftPosition;

        [SerializeField]
        private Transform _particleToRightPosition;

        public LineRenderer Rope;

        public Transform LeftStationRopeStart;

        public Transform RightStationRopeFinish;

        public Transform CabinLeftStation;

        public Transform CabinRightStation;

        private Cableway otherPortal;

        public ParticleSystem sparkleParticles;

        [HideInInspector]
        public bool isRestore = false;

        private List<BaseMoveableObject> unitsWaiting = new List<BaseMoveableObject>();

        /// <summary>
        /// Stations still waiting for a partner. It is set back to null once the last one is
        /// paired.
        /// </summary>
        static List<Cableway> portalsHaventOtherPortal = null;

        /// <summary>
        /// Direction of the cabin. It flips each time the cabin comes within 10 units of the end it
        /// is heading for.
        /// </summary>
        private bool toRight = true;

        [SerializeField]
        public float speed = 5;

        private Vector3 dir = Vector3.zero;

		public override void Init (ObjectType objType)
		{
            base.Init (objType);

            // A value of 1 marks the station as not activated. The same field also serves as the
            // pairing key in FindOtherPortal.
            isActivated = additionalInfo_1 == 1 ? false : true;

            spriteObject.ForceCreateCollider();
            _cabineParticle.SetActive(false);

            // An additionalInfo_2 of 1 starts the station broken: it gets the destroyed sprite,
            // and its cabin and mesh collider are removed.
            if (additionalInfo_2 == 1)
            {
                spriteObject.SetSprite("station_destroy_2");
                Destroy(Cabin);

                Destroy(gameObject.GetComponent<MeshCollider>());
            }
            
            if(otherPortal == null)
            {
                FindOtherPortal();
            }
		}

        private void FindOtherPortal()
        {
            // The assignment inside the condition stores the first unpaired station with the same
            // key as this station's partner. When there is none, this station joins the waiting
            // list instead.
            if(portalsHaventOtherPortal != null &&
                (otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(this.additionalInfo_1))) != null)
            {
                // The link is set on both sides, so either station can reach the other.
                otherPortal.otherPortal = this;
                portalsHaventOtherPortal.Remove(otherPortal);

                if(portalsHaventOtherPortal.Count == 0)
                {
                    portalsHaventOtherPortal = null;
                }
            }
            else
            {
                if(portalsHaventOtherPortal == null)
                {
                    portalsHaventOtherPortal = new List<Cableway>();
                }

                portalsHaventOtherPortal.Add(this);   
            }
        }

		public void Restore ()
		{
			sparkleParticles.Play();
			spriteObject.SetSprite(objectsAtlas, "station_1");

			otherPortal.spriteObject.SetSprite(objectsAtlas, "station_2");

            Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway");
            Cabin.transform.position = CabinLeftStation.position;
            _cabineParticle.SetActive(true);

            // Only the station that Restore is called on runs the cabin loop. It moves the cabin
            // from its own left stop to the partner's right stop.
            StartCoroutine(CabinMovement());

			spriteObject.ForceCreateCollider();
            this.isRestore = true;
            otherPortal.isRestore = true;
        }

        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            // Checked on the station that receives the call. Before Restore the unit walks on
            // unaffected.
            if (!isRestore)
                return;

            obj.SetPause(true);
            obj.SetVisibleCharacterModel(false);

            // Units queued in a station's list are moved to that station's partner. They are
            // released when the cabin reaches the matching end.
            otherPortal.unitsWaiting.Add(obj);

            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_portal);
        }

        private void Teleport(BaseMoveableObject obj)
        {
            // Takes x and y from the partner station but keeps the unit's own z depth.
            obj.transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y, obj.transform.position.z);
            obj.ContinueRunAnimation();
            obj.SetPause(false);
            obj.SetVisibleCharacterModel(true);
        }

        IEnumerator CabinMovement()
        {
            while (true)
            {
                if (toRight)
                {
                    // The sprite and particle anchor change only when the direction changes, not
                    // on every frame.
                    if (Cabin.GetComponent<tk2dSprite>().CurrentSprite.name != "cable_railway_right")
                    {
                        Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway_right");
                        _cabineParticle.transform.position = _particleToRightPosition.position;
                    }

                    dir = (otherPortal.CabinRightStation.position - Cabin.transform.position).normalized;

                    // Moves by speed times gameTimeScale on each frame, so the step size does not
                    // depend on the frame's length.
                    Cabin.transform.position += dir * speed * wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale;

                    if (Vector3.Distance(Cabin.transform.position, otherPortal.CabinRightStation.position) < 10)
                    {
                        toRight = false;

                        // On reaching the partner's stop, units waiting in this station's list are
                        // moved to the partner.
                        foreach (var item in unitsWaiting)
                        {
                            Teleport(item);
                        }

                        unitsWaiting.Clear();
                    }
                }
                else
                {
                    if (Cabin.GetComponent<tk2dSprite>().CurrentSprite.name != "cable_railway_left")
                    {
                        Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway_left");
                        _cabineParticle.transform.position = _particleToLeftPosition.position;
                    }

                    dir = (CabinLeftStation.position - Cabin.transform.position).normalized;

                    Cabin.transform.position += dir * speed * wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale;
                    if (Vector3.Distance(Cabin.transform.position, CabinLeftStation.position) < 10)
                    {
                        toRight = true;

                        // On returning to this station's stop, units queued at the partner are
                        // moved here, because the partner's otherPortal is this station.
                        foreach (var item in otherPortal.unitsWaiting)
                        {
                            otherPortal.Teleport(item);
                        }

                        otherPortal.unitsWaiting.Clear();
                    }
                }

                yield return null;
            }
                
        }
    }
}
