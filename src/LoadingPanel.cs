/*
 * Window clip that plays its Animation's "Show" clip when showing starts and its "Hide" clip once
 * showing finishes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LoadingPanel : wqWindowCustomClip
    {
        Animation m_Animation;

        bool m_Show;
        bool m_Hide;

        protected override void OnStartShow()
        {
            m_Animation.Play("Show");
        }

        protected override void OnFinishShow()
        {
            m_Animation.Play("Hide");
        }
    }
}
