// Stand-in for the CnControls virtual joystick (CnControls): the stick is held while the start's input sets
// a horizontal axis (Engine.Axis != 0) and released when it goes back to 0, calling m_TouchRelease.
using System;
using UnityEngine;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour
	{
		public bool m_bIsVisible;
		public Action m_TouchRelease;

		void Update()
		{
			bool held = Engine.Axis != 0f;
			if (held == m_bIsVisible)
				return;
			m_bIsVisible = held;
			if (!held && m_TouchRelease != null)
				m_TouchRelease();
		}

		public void Reset()
		{
			m_bIsVisible = false;
		}
	}

	public static class CnInputManager
	{
		public static float GetAxis(string axisName)
		{
			return axisName == "Horizontal" ? Engine.Axis : 0f;
		}
	}
}
