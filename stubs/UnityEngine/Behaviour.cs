// Stand-in for UnityEngine.Behaviour (enabled drives OnEnable/OnDisable).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override bool IsEnabled { get { return m_Enabled; } }
	}
}
