/*
 * Holds a named list of exercises repeated a number of cycles, and is marked serializable so
 * SavedWorkouts can write it with BinaryFormatter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CardioTracker {
	[System.Serializable]
	public class Routine {

        string m_name;

        List<Exercise> m_exerciseList;

        int m_cycles;

        public Routine(string name) {
            m_name = name;
            m_exerciseList = new List<Exercise>();
            m_cycles = 1;
        }

        //------ Public API ---------

        public string Name {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Cycles {
            set { m_cycles = value; }
            get { return m_cycles; }
        }

        /// <summary>
        /// Sums every exercise's Timer and multiplies by Cycles; for the default Sprint HIIT
        /// routine, 210 of sprints plus 180 of walking gives 390, times 3 cycles is 1170. An empty
        /// list gives 0.
        /// </summary>
        public int GetRoutineTime() {
            int time = 0;
            foreach (Exercise ex in m_exerciseList) {
                time += ex.Timer;
            }
            time *= m_cycles;
            return time;
        }

        public void AddExercise(Exercise ex) {
            m_exerciseList.Add(ex);
        }

        public List<Exercise> GetExerciseList() {
            return m_exerciseList;
        }
	}
}
