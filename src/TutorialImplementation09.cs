/*
 * Counts action-queue button clicks and calls Next on exactly the third one, while a dequeue click
 * calls Next at once.
 */
namespace TimeManagerEngine
{

    public class TutorialImplementation09 : TutorialImplementation
    {

        private int resourcesPicked;

        public void OnActionQueueButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            resourcesPicked++;
            if (resourcesPicked == 3)
            {
                Next();
            }
        }

        public void OnActionDequeuButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);
            Next();
        }
    }
}
