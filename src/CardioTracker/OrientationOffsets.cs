using UnityEngine;

namespace CardioTracker
{
	public class OrientationOffsets : MonoBehaviour 
	{

		public Vector2 m_landscape;
		public Vector2 m_portrait;
		public Vector2 m_W8portrait;		
		
		void Awake()
		{
			// Subscribe to the event on an orientation change, so the UI can be re-positioned.
			EventManager.OrientationChange += OrientationChange;
		}
		
		// Use this for initialization
		void Start () 
		{
			// Set the default position when loading the first scene.
			OrientationChange(OrientationChecker.IsLandscape());
		}
		
		// This is used in the Unity Editor to test out the different offsets.
		[ContextMenu("Apply Offsets")]
		public void OrientationChange( bool isLandscape )
		{
			#if UNITY_WP8
			transform.localPosition = new Vector3( m_W8portrait.x, m_W8portrait.y, transform.localPosition.z );
			#else
			if ( isLandscape ){
				transform.localPosition = new Vector3( m_landscape.x, m_landscape.y, transform.localPosition.z );
			}else{
				transform.localPosition = new Vector3( m_portrait.x, m_portrait.y, transform.localPosition.z );
			}
			#endif

		}
		
		
		void OnDestroy()
		{
			EventManager.OrientationChange -= OrientationChange;		
		}
	}

}
