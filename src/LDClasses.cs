/*
 * Plain data classes describing a level: starting resources, building counts and boosts,
 * end-condition amounts, tasks, grid cells, path points and joints, placed objects, environment
 * objects and enemies. They hold only public get/set properties, apart from one public field, and
 * have no behaviour beyond resetting or creating their contents. Where constructors exist, they
 * either call Clear, which zeroes every number, or create empty nested lists and objects, so a
 * fresh instance has no null collections. Classes without constructors start with zeros and null
 * references.
 */
using System;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    //Start Condition Class
    public class LDStartCondition
    {
        public int food { get; set; }
        public int wood { get; set; }
        public int stone { get; set; }
        public int gem { get; set; }
        public int house01 { get; set; }
        public int mill01 { get; set; }
        public int sawmill01 { get; set; }
        public int quarry01 { get; set; }
        public int mine01 { get; set; }
        public int barracks01 { get; set; }
        public int magichouse01 { get; set; }
        public int humoristhouse01 { get; set; }
        public List<int> availableBoosts { get; set; }
        
        /// <summary>
        /// Runs Clear so a new instance and a reset instance begin in the same state.
        /// </summary>
        public LDStartCondition()
        {
            Clear();
        }

        public void Clear()
        {
            food = 0;
            wood = 0;
            stone = 0;
            gem = 0;
            house01 = 0;
            mill01 = 0;
            sawmill01 = 0;
            quarry01 = 0;
            mine01 = 0;
            barracks01 = 0;
            magichouse01 = 0;
            humoristhouse01 = 0;
            // Clear assigns a new list instead of emptying the old one, so a list read from
            // availableBoosts before the reset keeps its items.
            availableBoosts = new List<int>();
        }
    }

    //End Condition Class
    public class LDEndCondition
    {
        public int end_condition_total { get; set; }
        public int end_condition_amount03 { get; set; }
        public int end_condition_amount02 { get; set; }
        public int end_condition_amount01 { get; set; }

        

        /// <summary>
        /// Runs Clear so every amount starts at zero.
        /// </summary>
        public LDEndCondition()
        {
            Clear();
        }

        public void Clear()
        {
            end_condition_total = 0;
            end_condition_amount03 = 0;
            end_condition_amount02 = 0;
            end_condition_amount01 = 0;
        }
    }


    //TaskClass
    public class LDTask
    {
        /// <summary>
        /// No constructor, so both values default to zero until set.
        /// </summary>
        public int task_type { get; set; }
        public int task_amount { get; set; }
    }


    // Grid Cell Class
    public class LDGridCell
    {
        public int cell_type { get; set; }
        public int cell_index { get; set; }

        public int index_i { get; set; }
        public int index_j { get; set; }
    }

    // Path Point Class
    public class LDPathPoint
    {
        public int id { get; set; }

        //position
        public float pos_x { get; set; }
        public float pos_y { get; set; }
    }

    // Path Joint Class
    public class LDPathJoint
    {
        public int id { get; set; }

        public int point_id01 { get; set; }

        public int point_id02 { get; set; }
    }

    public class JsonVector3
    {
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }

        /// <summary>
        /// The only constructor takes all three coordinates, so there is no parameterless way to
        /// create one.
        /// </summary>
        public JsonVector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Object Class
    public class LDObject
    {
        public int id { get; set; }
        public int type { get; set; }

        //position
        public float pos_x { get; set; }
        public float pos_y { get; set; }
        public int object_pointId { get; set; }

        //additional info
        public int additionalInfo_1 { get; set; }
        public int additionalInfo_2 { get; set; }

        // spawnPoint & workPoint
        public JsonVector3 spawnPoint { get; set; }
        public JsonVector3 workPoint { get; set; }
    }

    // EnvObject Class
    public class LDEnvObject
    {
        public int id { get; set; }
        public int type { get; set; }
        //position
        public float pos_x { get; set; }
        public float pos_y { get; set; }
    }

    // EnemyPathPoint Class
    public class LDEnemyPathPoint
    {
        public int globalPathPoint_id { get; set; }
        public int delay { get; set; }
        public bool isOneShot { get; set; }
    }

    // EnemyPath Class
    public class LDEnemyPath
    {
        /// <summary>
        /// Creates an empty list so points can be added without a null check.
        /// </summary>
        public LDEnemyPath()
        {
            points = new List<LDEnemyPathPoint>();
        }

        public List<LDEnemyPathPoint> points { get; set; }
    }

    // EnemyObjectToRemove Class
    public class LDEnemyObjectToRemove
    {
        public int obj_id { get; set; }
    }

    // EnemyStartConditions
    public class LDEnemyStartConditions
    {
        /// <summary>
        /// Starts with an empty removal list for the same reason.
        /// </summary>
        public LDEnemyStartConditions()
        {
            objectsToRemove = new List<LDEnemyObjectToRemove>();
        }

        public List<LDEnemyObjectToRemove> objectsToRemove { get; set; }
    }

    // EnemyInfo Class
    public class LDEnemyInfo
    {
        public int id { get; set; }
        public LDEnemyPath path { get; set; }
        public LDEnemyStartConditions conditions { get; set; }
        public int delay { get; set; }
        /// <summary>
        /// A public field rather than a property, unlike every other member in these classes.
        /// </summary>
        public int objectType;

        /// <summary>
        /// Creates the nested path and conditions objects, so a new enemy has non-null path.points
        /// and conditions.objectsToRemove.
        /// </summary>
        public LDEnemyInfo()
        {
            path = new LDEnemyPath();
            conditions = new LDEnemyStartConditions();
        }
    }

}
