/*
 * Runs a chosen subset of the activities defined in a Config by looking each requested name up in
 * config.ActivityCollection and calling the matching setting's IActivity.RunActivity. Failures
 * never escape: each problem becomes a message in the returned list, so an empty list means every
 * requested activity was found and ran without throwing.
 */
using System;
using System.Collections.Generic;


using DataTransfer.Classes.Global;

namespace DataTransfer.Classes
{
    public class ActivityManager
    {
        public ActivityManager()
        {
        }

        /// <summary>
        /// Returns error messages, not results. A null or empty activityNames runs nothing and
        /// returns an empty list.
        /// </summary>
        public List<string> RunActivities(Config config, List<string> activityNames)
        {
            List<string> retVal = new List<string>();

            try
            {                
                ActivityCollection activities = new ActivityCollection();
                if (activityNames != null && activityNames.Count > 0)
                {
                    // Names are compared exactly and case-sensitively, and only the first matching
                    // activity is taken. A name listed twice is queued and run twice.
                    foreach (string activityName in activityNames)
                    {
                        bool find = false;
                        foreach (Activity activity in config.ActivityCollection)
                        {
                            if (activity.Name == activityName)
                            {
                                activities.Add(activity);
                                find = true;
                                break;
                            }
                        }
                        // An unknown name only adds a message, and the other names are still
                        // resolved and run.
                        if (!find)
                        {
                            retVal.Add("Chyba pri vykonávaní aktivity " + activityName + ": Aktivita " + activityName + " neexistuje.");
                        }
                    }
                }

                foreach (Activity activity in activities)
                {
                    try
                    {                        
                        // Activities whose setting does not implement IActivity are skipped
                        // without any message.
                        if (activity.ActivitySetting is IActivity)
                        {
                            (activity.ActivitySetting as IActivity).RunActivity(activity);
                            Console.WriteLine("Aktivita " + activity.Name + " vykonaná.");
                        }
                    }
                    catch (Exception exc)
                    {
                        // Catching per activity lets the remaining activities run after one fails.
                        // The failure is reported through the global handler and also returned.
                        GlobalDataTransfer.HandleException(exc, false, "Chyba pri vykonávaní aktivity " + activity.Name + ".");
                        retVal.Add("Chyba pri vykonávaní aktivity " + activity.Name + ": " + exc.Message);                        
                    }
                }

                
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-activity handler, for example a null config
                // when names were given.
                retVal.Add(ex.Message);
                GlobalDataTransfer.HandleException(ex, false, "Chyba pri vykonávaní aktivít.");
            }

            return retVal;
        }

    }
}
