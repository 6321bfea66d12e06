/*
 * Runs once at application start: it optionally carries user settings over from an earlier
 * install, then builds ten ActionSet objects from the stored settings into a shared static list.
 * It then merges a language resource dictionary picked by the current thread culture. The settings
 * upgrade runs before the ActionSet settings are read, so the list is built from the upgraded
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;

namespace HIDnLync2013
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Shared across the application and filled only in the constructor, so index i holds the
        /// set built from setting ActionSet{i}.
        /// </summary>
        public static List<ActionSet> ActionSetList = new List<ActionSet>();

        public App()
        {
            if (HIDnLync2013.Properties.Settings.Default.LoadPreviousSettings)
            {
                // If Upgrade throws, the flag is never reset or saved, so the upgrade is tried
                // again on the next launch; the exception is swallowed and start-up continues with
                // the current settings.
                try
                {
                    HIDnLync2013.Properties.Settings.Default.Upgrade();
                    HIDnLync2013.Properties.Settings.Default.LoadPreviousSettings = false;  //in case there's no settings to upgrade from, set the flag back to false and attempt to use the current settings
                    HIDnLync2013.Properties.Settings.Default.Save();
                }
                catch (Exception)
                {

                }
            }

            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet0));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet1));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet2));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet3));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet4));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet5));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet6));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet7));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet8));
            ActionSetList.Add(new ActionSet(HIDnLync2013.Properties.Settings.Default.ActionSet9));

            //load the languages into the resources of the application
            ResourceDictionary rd = new ResourceDictionary();
            // Only the exact strings "en-US" and "en-CA" select the en-US dictionary; any other
            // culture, for example "fr-FR" or plain "en", falls through to en-AU.
            switch (Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "en-US":
                    rd.Source = new Uri("..\\Resources\\Languages\\Dictionary.en-US.xaml", UriKind.Relative);
                    break;

                case "en-CA":
                    rd.Source = new Uri("..\\Resources\\Languages\\Dictionary.en-US.xaml", UriKind.Relative);
                    break;

                default:
                    rd.Source = new Uri("..\\Resources\\Languages\\Dictionary.en-AU.xaml", UriKind.Relative);
                    break;
            }

            // Merging into the application resources lets resource lookups in XAML anywhere in the
            // app resolve against the chosen language dictionary.
            this.Resources.MergedDictionaries.Add(rd);
        }
    }
}
