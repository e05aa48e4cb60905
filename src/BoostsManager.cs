/*
 * Tracks the level's boosts: LoadData makes one Boost per type and marks which the level allows,
 * UseBoost starts one's work time, and Update counts work time and then cooldown down in game
 * time. While working, the movement and work boosts double their coefficients. LoadData must run
 * before the first Update or coefficient read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	// The level's boosts: each works for a while once used, then cools down
	public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
	{
		public enum BoostType
		{
			None,
			FreezeTime,
			MovementSpeed,
			WorkSpeed,
		}

		public class Boost
		{
			public BoostType type;
			public bool isAvailable;
			public float remainingWorkTime;

			private float remainingCooldownTime;

			public float RemainingCooldownTime
			{
				get { return remainingCooldownTime; }
				// Clamped at zero, so subtracting a large frame time never leaves a negative
				// cooldown.
				set { remainingCooldownTime = Mathf.Max(0f, value); }
			}

			public bool isWorking { get { return remainingWorkTime > 0f; } }

			/// <summary>
			/// Ready needs all three: allowed by the level, not working, and cooled down.
			/// </summary>
			public bool isReadyToUse { get { return isAvailable && !isWorking && remainingCooldownTime <= 0f; } }
		}

		public static readonly Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float>()
		{
			{ BoostType.FreezeTime, 15f },
			{ BoostType.MovementSpeed, 15f },
			{ BoostType.WorkSpeed, 15f },
		};

		public static readonly Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float>()
		{
			{ BoostType.FreezeTime, 60f },
			{ BoostType.MovementSpeed, 45f },
			{ BoostType.WorkSpeed, 45f },
		};

		private const float MovementSpeedBoost = 2f;
		private const float WorkSpeedBoost = 2f;

		public event Action<BoostType> event_boostUsed;

		// Null until a level is loaded
		public Dictionary<BoostType, Boost> boosts { get; private set; }

		public float MovementSpeedCoeff
		{
			get { return boosts[BoostType.MovementSpeed].isWorking ? MovementSpeedBoost : 1f; }
		}

		public float WorkSpeedCoeff
		{
			get { return boosts[BoostType.WorkSpeed].isWorking ? WorkSpeedBoost : 1f; }
		}

		// The boosts the level's start condition lists are available and ready
		public void LoadData(List<int> availableBoosts)
		{
			boosts = new Dictionary<BoostType, Boost>();
			// The keys of BoostWorkTime decide which boosts exist, so None never gets one.
			foreach (BoostType type in BoostWorkTime.Keys)
			{
				Boost boost = new Boost();
				boost.type = type;
				// Matched by the enum's int value: 1 FreezeTime, 2 MovementSpeed, 3 WorkSpeed.
				boost.isAvailable = availableBoosts.Contains((int)type);
				boosts.Add(type, boost);
			}
		}

		public void UseBoost(BoostType type)
		{
			Boost boost = boosts[type];
			if (!boost.isReadyToUse)
			{
				return;
			}

			boost.remainingWorkTime = BoostWorkTime[type];

			if (event_boostUsed != null)
			{
				event_boostUsed(type);
			}
		}

		private void Update()
		{
			// Game time, so while gameTimeScale is 0 neither work nor cooldown time passes.
			float dTime = wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
			foreach (Boost boost in boosts.Values)
			{
				if (boost.isWorking)
				{
					boost.remainingWorkTime -= dTime;
					if (!boost.isWorking)
					{
						// Overshoot is dropped: with 0.1 left and a 0.3 frame, work falls to -0.2,
						// is set to 0, and the full cooldown starts.
						boost.remainingWorkTime = 0f;
						boost.RemainingCooldownTime = BoostCooldownTime[boost.type];
					}
				}
				else if (boost.RemainingCooldownTime > 0f)
				{
					boost.RemainingCooldownTime -= dTime;
				}
			}
		}
	}
}
