/*
 * Gathers local notifications when the game saves on losing focus. On such a save the manager
 * clears its temporary list and raises the static gather event, and RealNotificationGatherer
 * subclasses add entries through AddToTemporaryList. Schedule then runs. Resuming the game calls
 * ClearReceivedNotifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
    [Serializable]
    public class RealNotification
    {
        public string title;
        public string content;

        public DateTime fireDate;
    }

    /// <summary>
    /// Base class for notification contributors: it subscribes in Awake and unsubscribes in
    /// OnDestroy, and subclasses add entries to the manager passed to the handler.
    /// </summary>
    public abstract class RealNotificationGatherer : MonoBehaviour
    {
        public void Awake()
        {
            RealNotificationsManager.OnGatherRealNotification += RealNotificationsManager_OnGatherRealNotification;
        }

        public void OnDestroy()
        {
            RealNotificationsManager.OnGatherRealNotification -= RealNotificationsManager_OnGatherRealNotification;
        }

        protected abstract void RealNotificationsManager_OnGatherRealNotification(RealNotificationsManager realNotificationsManager);
    }

    public class RealNotificationsManager : MonoBehaviour
    {
        public delegate void GatherRealNotificationCallback(RealNotificationsManager realNotificationsManager);

        /// <summary>
        /// Static and pre-filled with an empty handler, so raising it needs no null check; every
        /// live gatherer hears it.
        /// </summary>
        public static event GatherRealNotificationCallback OnGatherRealNotification = (a) => { };

        private bool isGathering = false;

        private List<RealNotification> temporaryRealNotifications = new List<RealNotification>();

        public static void RequestPermission()
        {
            Debug.Log("Show request local notification permission dialog");
        }

        public void Awake()
        {
            SaveController.OnSaveGame += SaveController_OnSaveGame;
            SaveController.OnResumeGame += SaveController_OnResumeGame;
        }

        public void OnDestroy()
        {
            SaveController.OnSaveGame -= SaveController_OnSaveGame;
            SaveController.OnResumeGame -= SaveController_OnResumeGame;
        }

        private void SaveController_OnResumeGame(float secondPassed)
        {
            ClearReceivedNotifications();
        }

        public void AddToTemporaryList(RealNotification realNotification)
        {
            temporaryRealNotifications.Add(realNotification);
        }

        private void SaveController_OnSaveGame(bool isLastChance)
        {
            // Ordinary saves, such as the one after a resume, skip gathering; only last-chance
            // saves gather and schedule.
            if (isLastChance == false)
            {
                return;
            }

            Gather();
            Schedule();
        }

        private void Gather()
        {
            isGathering = true;

            // Clear the temporary list and ask other to add notifications
            temporaryRealNotifications.Clear();
            OnGatherRealNotification(this);

            isGathering = false;
        }

        private void Schedule()
        {
        }

        private void ClearReceivedNotifications()
        {
        }
    }
}
