/*
 * Tracks a timed process from a start time and a duration in minutes. GetStateToTime splits the
 * duration into NumberState equal steps, Remaining formats the time left with localized unit
 * labels, and RemainSeconds, Complete and Slider report the same countdown in seconds or as
 * progress. InitTimeSet must be called before the other methods.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class TimeSet {

	public int Duration;
	private DateTime TimeStart;
	private int NumberState;

	public void InitTimeSet(DateTime timeStart, int duration, int numberState)
	{
		TimeStart = timeStart;
		Duration =  duration;
		NumberState = numberState;
	}

	public int GetStateToTime()
	{
		TimeSpan interval = DateTime.Now.Subtract(TimeStart);

		int totalseconds = Duration * 60;
		// With a duration of 6 minutes and 3 states, delay is 120 s, so 250 s elapsed gives state
		// 2, and anything from 360 s on is capped at 3.
		int delay = totalseconds / NumberState;

        int inter = (interval.Days * 24 * 60 * 60) + (interval.Hours * 60 * 60) + (interval.Minutes * 60) + (interval.Seconds);

		var state = inter / delay;
		state = state >= NumberState ? NumberState : state;
		return state;

	}

	public string Remaining()
	{
		DateTime endTime = TimeStart.AddMinutes(Duration);

		TimeSpan dateupTo = endTime.Subtract(DateTime.Now);

		string content = String.Format("{0}:{1}:{2}:{3}", dateupTo.Days,dateupTo.Hours,dateupTo.Minutes,dateupTo.Seconds);
        // Once the timer is overdue, every component is negative and the chain below falls through
        // to an empty string; otherwise it shows the two largest units, for example hours and
        // minutes.
        if (dateupTo.Seconds < 0)
        {
            content = String.Format("{0}:{1}:{2}:{3}", dateupTo.Days, dateupTo.Hours, dateupTo.Minutes, 0);
        }

        if (dateupTo.Days > 0)
			content = String.Format("{0} {1}",dateupTo.Days + " "+GenericSingletonClass<DataManager>.Instance.GetContent(43), dateupTo.Hours + " " +GenericSingletonClass<DataManager>.Instance.GetContent(44));
		else if (dateupTo.Hours > 0)
			content =String.Format("{0} {1}", dateupTo.Hours + " "+GenericSingletonClass<DataManager>.Instance.GetContent(44), dateupTo.Minutes + " " +GenericSingletonClass<DataManager>.Instance.GetContent(45));
		else if (dateupTo.Minutes > 0)
			content =String.Format("{0} {1}", dateupTo.Minutes + " "+GenericSingletonClass<DataManager>.Instance.GetContent(45), dateupTo.Seconds + " " +GenericSingletonClass<DataManager>.Instance.GetContent(46));
		else if (dateupTo.Seconds > 0)
            content = String.Format("{0}", dateupTo.Seconds + " " + GenericSingletonClass<DataManager>.Instance.GetContent(46));
        else 
        {
            content =string.Empty;
		}
		return content;
	}
	public int RemainSeconds()
	{
        DateTime endTime = TimeStart.AddMinutes(Duration);

		TimeSpan dateupTo = endTime.Subtract(DateTime.Now);

		// Negative once the end time has passed.
		return (dateupTo.Days * 24 * 60 * 60) + (dateupTo.Hours * 60 * 60) + (dateupTo.Minutes * 60) + (dateupTo.Seconds);
	}

	public int Complete()
	{
        DateTime endTime = TimeStart.AddMinutes(Duration);

		TimeSpan dateupTo = endTime.Subtract(DateTime.Now);

		int totalseconds = (dateupTo.Days * 24 * 60 * 60) + (dateupTo.Hours * 60 * 60) + (dateupTo.Minutes * 60) + (dateupTo.Seconds);
		return totalseconds;
	}

	/// <summary>
	/// Progress from 0 to 1; any value outside the open interval (0, 1), including before the start
	/// and after the end, reads as 1.
	/// </summary>
	public float Slider()
	{
		float temp = (1f - ((float)Complete () / ((float)Duration * 60)));
		if (temp <= 0 || temp >= 1) {
			temp = 1;
		}
		return temp;
	}
}
