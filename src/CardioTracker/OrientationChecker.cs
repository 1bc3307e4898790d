using UnityEngine;

namespace CardioTracker
{
	// This is a global static instance of the orientation checker.
	// It is added to every scene, but detects if it has already been instantiated,
	// so that it is only instnatiated once.
	// This way, it can update the UI elements accordingly.
	
	public class OrientationChecker : MonoBehaviour 
	{

		private bool m_isLandscape;
		// A global reference to the instance of this class.
		private static OrientationChecker m_instance;
		
		/// <summary>
		/// Only the first instance stays. Copies in later scenes destroy themselves, so only one
		/// object raises OrientationChange.
		/// </summary>
		void Awake()
		{
			// Check to ensure no other instances of this class have been created already.
			if (m_instance){
				// Destroy this game object because we don't need more than one instance;
				Destroy(gameObject);
				return;
			}
			
			// This field, which is static, will only be set on the first instance of this class.
			m_instance = this;

			Debug.Log("OrientationChecker Awake");
			// Ensure that this object doesn't get destroed between scenes.
			DontDestroyOnLoad(gameObject);
		}
		
		// Use this for initialization
		void Start () 
		{
			// A square screen raises no event and leaves m_isLandscape false.
			if ( Screen.width < Screen.height ){
				m_isLandscape = false;
				EventManager.TriggerOrientationChange( m_isLandscape );
			}else if ( Screen.width > Screen.height ){
				m_isLandscape = true;
				EventManager.TriggerOrientationChange( m_isLandscape );
			}
		}
		
		public static bool IsLandscape()
		{
			// This needs an instance to have run Awake first.
			return m_instance.m_isLandscape;		
		}
		
		// Update is called once per frame
		void Update () 
		{
			// The event fires only on a change. A square screen keeps the previous state.
			if ( m_isLandscape && Screen.width < Screen.height ){
				m_isLandscape = false;
				EventManager.TriggerOrientationChange( m_isLandscape );
			}else if ( !m_isLandscape && Screen.width > Screen.height ){
				m_isLandscape = true;
				EventManager.TriggerOrientationChange( m_isLandscape );
			}
		}
	}

}
