/*
 * A serializable, named, ordered list of routines. GetRoutineList returns the live list, so
 * callers that add or remove through it change the workout itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CardioTracker
{
	[System.Serializable]
	public class Workout {
		private string m_name;
		private List<Routine> m_routineList;
	
		public Workout(string name) {
			m_name = name;
			m_routineList = new List<Routine>();
		}
		
		public string Name {
			get {
				return m_name;
			}
			set {
				m_name = value;
			}
		}
		
		public void AddRoutine(Routine rt) {
			m_routineList.Add(rt);
		}
		
		public List<Routine> GetRoutineList() {
			return m_routineList;
		}
		
	
	}
}
