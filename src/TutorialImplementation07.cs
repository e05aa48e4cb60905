/*
 * Tutorial step that advances once the movement-speed boost takes effect, or when its tutorial
 * button is clicked.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class TutorialImplementation07 : TutorialImplementation
    {

        bool firstStep = true;

        protected override void Awake()
        {
            base.Awake();
            // A 0.1 cooldown lets the boost be used almost at once.
            wqLocalSingletonBehaviour<BoostsManager>.I.boosts[BoostsManager.BoostType.MovementSpeed].RemainingCooldownTime = 0.1f;
        }

        private void OnTutorialButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
        }

        private void Update()
        {
            // firstStep makes this fire only on the first frame the coefficient differs from 1.
            if (firstStep && wqLocalSingletonBehaviour<BoostsManager>.I.MovementSpeedCoeff != 1)
            {
                HideCurrent();
                Next();
                firstStep = false;
            }
        }
    }
}
