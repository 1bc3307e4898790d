/*
 * Holds one action of a routine: a name, a timer value that the list item shows as minutes and
 * seconds, and a color.
 */
using UnityEngine;

namespace CardioTracker {
	[System.Serializable]
	public class Exercise 
	{
	
		private string m_name;
		private int m_timer;
		
		private float m_colorR;
		private float m_colorG;
		private float m_colorB;
		
		public Exercise( string name, int timer){
			m_name = name;
			m_timer = timer;
			m_colorR = Color.white[0];
			m_colorG = Color.white[1];
			m_colorB = Color.white[2];
			
		}
		
		public string Name{
			get{
				return m_name;
			}
			set{
				m_name = value;
			}
		}
		
		public int Timer{
			get{
				return m_timer;
			}
			set{
				m_timer = value;
			}
		}
		
		/// <summary>
		/// Only red, green and blue are kept, so the getter always returns alpha 1.
		/// </summary>
		public Color Color{
			get{
				return new Color( m_colorR, m_colorG, m_colorB, 1.0f);
			}
			set{
				m_colorR = value[0];
				m_colorG = value[1];
				m_colorB = value[2];
			}
		}
	}

}
