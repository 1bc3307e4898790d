/*
 * Keeps the routine and workout lists in memory and mirrors them to two BinaryFormatter files in
 * the persistent data folder. One instance survives scene loads, any later copy destroys itself in
 * Awake, and every static method goes through that instance, so none may be called before its
 * Awake has run. Awake loads routines before workouts because default workouts are built from the
 * routine list. Each edit changes a list and then rewrites its whole file, and a missing or
 * unreadable file is replaced by built-in defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CardioTracker {
	public class SavedWorkouts : MonoBehaviour {

        private const string ROUTINE_FILE = "/routines.dat";
        private const string WORKOUT_FILE = "/workouts.dat";

        List<Routine> m_routineList;
        List<Workout> m_workoutList;


        static SavedWorkouts m_instance;

		void Awake () {
            // A second SavedWorkouts, for example from reloading the scene that holds it, destroys
            // its own object and leaves the loaded lists untouched.
            if (m_instance) {
                Destroy(gameObject);
                return;
            }
            m_instance = this;
            DontDestroyOnLoad(gameObject);
            Debug.Log("SavedWorkouts Awake");
            LoadSavedRoutines();
            LoadSavedWorkouts();
		}


        /// <summary>
        /// Overwrites both lists and both files with the defaults, routines first so the workouts
        /// can refer to them.
        /// </summary>
        public static void LoadDefaultWorkoutsAndRoutines() {
            m_instance.LoadDefaultRoutines();
            m_instance.LoadDefaultWorkouts();
        }

        void LoadDefaultRoutines() {
            if (!Directory.Exists(Application.persistentDataPath)) {
                Directory.CreateDirectory(Application.persistentDataPath);
            }

            BinaryFormatter bf = new BinaryFormatter();
            // Every access builds the path the same way, the data folder then "/" and the file
            // name; it must stay identical in all methods or saved files are no longer found.
            FileStream file = File.Open(Application.persistentDataPath + ROUTINE_FILE, FileMode.OpenOrCreate);
            // The in-memory list is replaced, not appended to, so any routines loaded before are
            // dropped.
            m_routineList = new List<Routine>();

            //Pre-loaded routines
            Routine rt = new Routine("Warm-Up");
            Exercise ex = new Exercise("Walk", 180);
            rt.AddExercise(ex);

            m_routineList.Add(rt);

            rt = new Routine("Cooldown");
            ex = new Exercise("Walk", 180);
            rt.AddExercise(ex);

            m_routineList.Add(rt);

            rt = new Routine("Light Jog");
            ex = new Exercise("Jog", 1200);
            // Index 1 of ColorSelector.ColorList is used for jogging and sprinting and index 3 for
            // walking; the Warm-Up and Cooldown walks keep whatever colour Exercise gives by
            // default.
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);

            m_routineList.Add(rt);

            rt = new Routine("Sprint HIIT");
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 30);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 20);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 10);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 10);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 20);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 30);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            ex = new Exercise("Sprint", 30);
            ex.Color = ColorSelector.ColorList[1];
            rt.AddExercise(ex);
            ex = new Exercise("Walk", 60);
            ex.Color = ColorSelector.ColorList[3];
            rt.AddExercise(ex);
            // Three cycles of this 14-exercise list give 1170 from GetRoutineTime.
            rt.Cycles = 3;

            m_routineList.Add(rt);

            // The list is written as an array, the same type LoadSavedRoutines casts it back to.
            bf.Serialize(file, m_routineList.ToArray());
            file.Close();
        }

        void LoadDefaultWorkouts() {
            if (!Directory.Exists(Application.persistentDataPath)) {
                Directory.CreateDirectory(Application.persistentDataPath);
            }

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + WORKOUT_FILE, FileMode.OpenOrCreate);
            m_workoutList = new List<Workout>();
            // Indexes depend on the order above: 0 Warm-Up, 1 Cooldown, 2 Light Jog, 3 Sprint
            // HIIT. A saved list of fewer than four routines gets no default workouts.
            if (m_routineList.Count >= 4) {
                // Both default workouts wrap a main routine with Warm-Up before it and Cooldown
                // after it.
                Workout wout = new Workout("Light Jog");
                wout.AddRoutine(m_routineList[0]);
                wout.AddRoutine(m_routineList[2]);
                wout.AddRoutine(m_routineList[1]);
                m_workoutList.Add(wout);

                wout = new Workout("Sprints");
                wout.AddRoutine(m_routineList[0]);
                wout.AddRoutine(m_routineList[3]);
                wout.AddRoutine(m_routineList[1]);
                m_workoutList.Add(wout);
            }

            bf.Serialize(file, m_workoutList.ToArray());
            file.Close();
        }


        //------ Public API ---------

        public static List<Workout> GetWorkoutList() {
            // Changes made to the returned list reach the file only with the next save from one of
            // the methods below.
            return m_instance.m_workoutList;
        }

        public static List<Routine> GetRoutineList() {
            return m_instance.m_routineList;
        }

        /// <summary>
        /// Matches the first routine whose name is exactly equal, case included; when none matches
        /// it returns a new Routine named "Error" that is not in the list, never null.
        /// </summary>
        public static Routine GetRoutineFromName(string name) {

            for (int i = 0; i < m_instance.m_routineList.Count; i++) {
                if (m_instance.m_routineList[i].Name.Equals(name)) {
                    return m_instance.m_routineList[i];
                }
            }
            return new Routine("Error");
        }

        public static void SortRoutine(int oldIndex, int newIndex) {

        }


        //------ Data Saving ---------
        public static void ReplaceRoutine(Routine rt) {
            //Delete then add at the same index
            int ind = 0;
            // Replaces the first routine with the same name at its own index: with [A, B, C] and a
            // new B, B is removed from 1 and the new one inserted at 1. The break ends the loop
            // right after the list changes, as a foreach can't go on over a modified List. With no
            // match the list is unchanged but still saved.
            foreach (Routine r in m_instance.m_routineList) {
                if (r.Name.Equals(rt.Name)) {
                    m_instance.m_routineList.Remove(r);
                    m_instance.m_routineList.Insert(ind, rt);
                    break;
                }
                ind++;
            }
            m_instance.SaveRoutines();
        }

        public static void ReplaceRoutine(Routine rt, int index) {
            // The index must be within the list or RemoveAt throws before anything is saved.
            m_instance.m_routineList.RemoveAt(index);
            m_instance.m_routineList.Insert(index, rt);
            m_instance.SaveRoutines();
        }

        public static void AddRoutine(Routine rt) {
            m_instance.m_routineList.Add(rt);
            m_instance.SaveRoutines();
        }

        public static void DeleteRoutine(int index) {
            // Later routines move down one index, so any index stored for an entry past this one
            // now points one entry further on.
            m_instance.m_routineList.RemoveAt(index);
            m_instance.SaveRoutines();
        }


        public static void AddWorkout(Workout wk) {
            m_instance.m_workoutList.Add(wk);
            m_instance.SaveWorkouts();
        }

        public static void ReplaceWorkout(Workout wk, int index) {
            m_instance.m_workoutList.RemoveAt(index);
            m_instance.m_workoutList.Insert(index, wk);
            m_instance.SaveWorkouts();
        }

        public static void DeleteWorkout(int index) {
            m_instance.m_workoutList.RemoveAt(index);
            m_instance.SaveWorkouts();
        }


        void SaveRoutines() {
            // Saving only overwrites an existing file; if it is missing, the change stays only in
            // memory and is logged.
            if (File.Exists(Application.persistentDataPath + ROUTINE_FILE)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(Application.persistentDataPath + ROUTINE_FILE, FileMode.Open);
                bf.Serialize(file, m_instance.m_routineList.ToArray());
                file.Close();
            } else {
                Debug.Log("WARNING!!!  Routine Save File Not Found!!!!!!!!!!!!!");
            }
        }

        void SaveWorkouts() {
            if (File.Exists(Application.persistentDataPath + WORKOUT_FILE)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(Application.persistentDataPath + WORKOUT_FILE, FileMode.Open);
                bf.Serialize(file, m_instance.m_workoutList.ToArray());
                file.Close();
            } else {
                Debug.Log("WARNING!!!  Workout Save File Not Found!!!!!!!!!!!!!");
            }
        }



        void LoadSavedRoutines() {
            //Load the saved routines file

            if (File.Exists(Application.persistentDataPath + ROUTINE_FILE)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(Application.persistentDataPath + ROUTINE_FILE, FileMode.Open);
                try {
                    // The cast expects a Routine array, the shape every save writes.
                    Routine[] routines = (Routine[])bf.Deserialize(file);
                    m_routineList = new List<Routine>(routines);
                } catch (SerializationException) {
                    // A file that can't be read, corrupt or from an older class layout, is closed
                    // and replaced by the defaults, as a missing one is.
                    file.Close();
                    LoadDefaultRoutines();
                }
                file.Close();
            } else {
                Debug.Log("Saving Default Routines");
                // With no file, defaults are built and written, which also creates the file later
                // saves need.
                LoadDefaultRoutines();
            }
        }

        void LoadSavedWorkouts() {
            //Load the saved workouts file
            if (File.Exists(Application.persistentDataPath + WORKOUT_FILE)) {
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.Open(Application.persistentDataPath + WORKOUT_FILE, FileMode.Open);
                try {
                    Workout[] workouts = (Workout[])bf.Deserialize(file);
                    m_workoutList = new List<Workout>(workouts);
                } catch (SerializationException) {
                    // Unreadable, as for the routines above.
                    file.Close();
                    LoadDefaultWorkouts();
                }
                file.Close();
            } else {
                Debug.Log("Saving Default Workout");
                // LoadDefaultWorkouts builds the defaults from m_routineList[0] to [3], or writes an
                // empty list when a routine list loaded from the file is shorter.
                LoadDefaultWorkouts();
            }
        }
    }
}
