/*
 * Fills the help screen's single label with fixed explanatory text once, in Awake, before the
 * panel is first shown.
 */
using UnityEngine;

namespace CardioTracker {
	public class HelpPanel : MonoBehaviour 
	{

		public UILabel m_textLabel;

		// Use this for initialization
		void Awake () 
		{
			// The first line assigns and each later line appends, so running Awake again would
			// rebuild the text instead of doubling it.
			m_textLabel.text = "Welcome! This page will give a brief overview of the app.\n\n";
			m_textLabel.text += "On the main page you will see a tab for 'Workouts' and a tab for 'Routines'. ";
			m_textLabel.text += "Clicking on the tabs will switch between your Workout list and your Routine list.\n\n";
			m_textLabel.text += "So, what is the difference between Workouts and Routines?\n";
			// The paragraphs explain that a routine is a list of timed actions repeated by its
			// cycle count, and a workout is a list of routines.
			m_textLabel.text += "Routines are a group of one or more Actions (an exercise and time amount). A Routine can be ";
			m_textLabel.text += "as simple as a single Action. A 'Warm Up' Routine might look like: \n\n'Walk' - 2 mins\n\n";
			m_textLabel.text += "Routines can also be more complex with numerous Actions. An 'Interval Sprint' Routine might look like:";
			m_textLabel.text += "\n\n'Sprint' - 30 sec\n'Rest' - 10 sec\n'Sprint' - 25 sec\n'Rest' - 10 sec\n'Sprint' - 20 sec\n";
			m_textLabel.text += "'Rest' - 10 sec\n'Sprint' - 25 sec\n'Rest' - 10 sec\n'Sprint' - 30 sec\n'Rest' - 30 sec\n\n";
			m_textLabel.text += "Routines also have a cycle count so you can repeat the Routine multiple times.\n\n";
			m_textLabel.text += "Workouts are a group of one or more Routines, for example:\n\n";
			m_textLabel.text += "'Warm Up'\n";
			m_textLabel.text += "'Interval Sprint'\n";
			m_textLabel.text += "'Cooldown'\n\n";
			m_textLabel.text += "To create a new Workout you must first create some Routines. The app comes will a few Routines and ";
			m_textLabel.text += "Workouts you can use, or edit.";
			
			m_textLabel.text += "\n\n\nAbout\n";
			// The company name comes from PBProjectProperties at the time Awake runs.
			m_textLabel.text += "Copyright 2015 " + PBProjectProperties.CompanyName + " LLC \n\n";
			m_textLabel.text += "Email Support:\nsupport@vendor.example";
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
	}

}
