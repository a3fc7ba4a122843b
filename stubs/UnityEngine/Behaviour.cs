// Engine stand-in for Behaviour: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>A script on an active object gets OnEnable or OnDisable when this changes.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				(this as MonoBehaviour)?.Sync();
			}
		}
	}
}
