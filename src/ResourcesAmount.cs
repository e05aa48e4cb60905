/*
 * Holds one integer count per ResourceType index below Res_MaxIndex, read and written through the
 * indexers or the named properties. It compares, adds or subtracts whole bundles slot by slot.
 * Four slots (worker, fireman, wizard, humorist) are treated as workers, with their own checks and
 * resets. Every loop in the class shares the field i as its counter, so one method's loop must
 * finish before another starts.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ResourcesAmount
	{
		private int[] resources;
		/// <summary>
		/// Shared loop counter. DecreaseResources calls IsEnoughResources first, and that loop ends
		/// before the subtraction loop resets i to 0.
		/// </summary>
		int i;
		
		public ResourcesAmount()
		{
			resources = new int[ (int)ResourceType.Res_MaxIndex ];
			Clear();
		}
		
		/// <summary>
		/// Copies every slot through clone's indexer, which leaves clone's own counter untouched.
		/// </summary>
		public ResourcesAmount( ResourcesAmount clone ) : this()
		{
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
				resources[i] = clone[i];
			}
		}
		
		public bool haveResources {
			// True when any of the four materials is nonzero, negative counts included.
			get { return food != 0 || gem != 0 || stone != 0 || wood != 0; }
		}
		
		public bool haveWorkers {
			get { return worker != 0 || wizard != 0 || fireman != 0 || humorist != 0; }
		}
		
		public int this[int type] {
			get { return resources[type]; }
			set { resources[type] = value; }
		}
		
		public int this[ResourceType type] {
			get { return resources[(int)type]; }
			set { resources[(int)type] = value; }
		}
		
		public void Clear()
		{
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
				resources[i] = 0;
			}
		}
		
		public bool IsEnoughResources( ResourcesAmount resourcesToDecrease, bool ignoreWorkers = false )
		{
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; i++ ) {
				if( resources[i] < resourcesToDecrease[i] ) {
					// With ignoreWorkers, a shortage in one of the four worker slots is skipped,
					// while any other shortage returns false. E.g. have worker 0, need worker 2,
					// food 3 against 3: true when ignoring workers, false otherwise.
					if( ignoreWorkers && ( i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist ) ) {
						continue;
					}
					return false;
				}
			}
			return true;
		}
		
		public bool IsEnoughWorkers( ResourcesAmount target )
		{
			return worker >= target.worker && fireman >= target.fireman && wizard >= target.wizard && humorist >= target.humorist;
		}
		
		public void AddResources( ResourcesAmount resourcesToAdd )
		{
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
				resources[i] = resources[i] + resourcesToAdd[i];
			}
		}
		
		public bool DecreaseResources( ResourcesAmount resourcesToDecrease, bool forced = false )
		{
			// This check always counts workers. With forced, the subtraction runs even when short
			// and counts can go negative, e.g. wood 2 minus 5 leaves -3; the method then returns
			// true.
			bool result = IsEnoughResources( resourcesToDecrease );
			if( result || forced ) {
				for( i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
					resources[i] = resources[i] - resourcesToDecrease[i];
				}
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Changes this instance in place and returns it so calls can chain.
		/// </summary>
		public ResourcesAmount ResetWorkers()
		{
			worker = 0;
			wizard = 0;
			fireman = 0;
			humorist = 0;
			return this;
		}
		
		public ResourcesAmount ResetAllButWorkers()
		{
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; ++i ) {
				if( i != (int)ResourceType.Res_Worker && i != (int)ResourceType.Res_Fireman && i != (int)ResourceType.Res_Wizard && i != (int)ResourceType.Res_Humorist ) {
					resources[ i ] = 0;
				}
			}
			return this;
		}
		
		public List<ResourceType> WorkersTypes {
			get {
				// Builds a new list on each read, in the fixed order worker, fireman, wizard,
				// humorist, holding only the nonzero slots.
				List<ResourceType> types = new List<ResourceType>();
				if( worker != 0 ) {
					types.Add( ResourceType.Res_Worker );
				}
				if( fireman != 0 ) {
					types.Add( ResourceType.Res_Fireman );
				}
				if( wizard != 0 ) {
					types.Add( ResourceType.Res_Wizard );
				}
				if( humorist != 0 ) {
					types.Add( ResourceType.Res_Humorist );
				}
				return types;
			}
		}
		
		public int food {
			get { return resources[ (int)ResourceType.Res_Food ]; }
			set { resources[ (int)ResourceType.Res_Food ] = value; }
		}
		
		public int wood {
			get { return resources[ (int)ResourceType.Res_Wood ]; }
			set { resources[ (int)ResourceType.Res_Wood ] = value; }
		}
		
		public int stone {
			get { return resources[ (int)ResourceType.Res_Stone ]; }
			set { resources[ (int)ResourceType.Res_Stone ] = value; }
		}
		
		public int gem {
			get { return resources[ (int)ResourceType.Res_Gem ]; }
			set { resources[ (int)ResourceType.Res_Gem ] = value; }
		}
		
		public int worker {
			get { return resources[ (int)ResourceType.Res_Worker ]; }
			set { resources[ (int)ResourceType.Res_Worker ] = value; }
		}
		
		public int fireman {
			get { return resources[ (int)ResourceType.Res_Fireman ]; }
			set { resources[ (int)ResourceType.Res_Fireman ] = value; }
		}
		
		public int wizard {
			get { return resources[ (int)ResourceType.Res_Wizard ]; }
			set { resources[ (int)ResourceType.Res_Wizard ] = value; }
		}
		
		public int humorist {
			get { return resources[ (int)ResourceType.Res_Humorist ]; }
			set { resources[ (int)ResourceType.Res_Humorist ] = value; }
		}
	}
}
