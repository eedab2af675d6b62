/*
 * Connects a Unity object to Firebase Cloud Messaging once cs_main reports Firebase as
 * initialized. Update polls that flag, and on the first frame it is set, attaches the message and
 * token handlers, subscribes to the topic and requests notification permission, then sets ready so
 * this runs only once. Incoming messages are only logged. A new token is stored, together with the
 * device's unique identifier, on cs_main's getCsPs object. Most logging is gated on
 * GameConfig.IsFC(), but task error details are always logged.
 */
using System;
using System.Threading.Tasks;
using Firebase.Messaging; // Firebase FCM
using Firebase;
using UnityEngine;
using Firebase.Extensions;

public class cs_FCM_event_listener : MonoBehaviour
{
    //A flag indicating whether this script has been initialized yet.
    bool ready = false;

    string topic = "Publish";


    //=================================================================================
    // Update is called once per frame
    void Update()
    {
        // Both async calls finish later on the main thread. ready is set straight away rather than
        // when they complete, so this block never runs again whatever either task returns.
        if (!ready && cs_main.getInstance.FirebaseInitialized)
        {
            FirebaseMessaging.MessageReceived += OnMessageReceived;
            FirebaseMessaging.TokenReceived += OnTokenReceived;

            FirebaseMessaging.SubscribeAsync(topic).ContinueWithOnMainThread(task => {
                LogTaskCompletion(task, "SubscribeAsync");
            });

            if(GameConfig.IsFC())
            {
                Debug.Log("Firebase Messaging Initialized");
            }

            // Request Permission to use Message
            FirebaseMessaging.RequestPermissionAsync().ContinueWithOnMainThread(task => {
            LogTaskCompletion(task, "RequestPermissionAsync");
            });

            ready = true;
        }
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {

        if(GameConfig.IsFC())
        {
            Debug.Log("Received a new message");
        }

            // Each part of the message is logged only when it is present; with IsFC() false,
            // nothing here is logged.
            var notification = e.Message.Notification;
            if (notification != null) {
                if(GameConfig.IsFC())
                {
                    Debug.Log("title: " + notification.Title);
                }

                if(GameConfig.IsFC())
                {
                    Debug.Log("body: " + notification.Body);
                }

                var android = notification.Android;
                if (android != null) {
                    if(GameConfig.IsFC())
                    {
                        Debug.Log("android channel_id: " + android.ChannelId);
                    }
                }
            }
            if (e.Message.From.Length > 0)
            {
                if(GameConfig.IsFC())
                {
                    Debug.Log("from: " + e.Message.From);
                }
            }
            
            if (e.Message.Link != null)
            {
                if(GameConfig.IsFC())
                {
                    Debug.Log("link: " + e.Message.Link.ToString());
                }
            }

            if (e.Message.Data.Count > 0) {

                if(GameConfig.IsFC())
                {
                    Debug.Log("data:");
                }

                foreach (System.Collections.Generic.KeyValuePair<string, string> iter in
                        e.Message.Data) {
                        if(GameConfig.IsFC())
                        {
                            Debug.Log("  " + iter.Key + ": " + iter.Value);
                        }
                }
            }
        }

    public virtual void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        if(GameConfig.IsFC())
        {
            Debug.Log("remoteRegistrationSucceeded with deviceToken: " + token.Token);      // iOS need
        }

        if(GameConfig.IsFC())
        {
            Debug.Log("DeviceUniqueId: " + SystemInfo.deviceUniqueIdentifier);
        }

        // The token and the device identifier are stored together each time this event fires.
        cs_main.getInstance.getCsPs.DeviceToken = token.Token;
        cs_main.getInstance.getCsPs.DeviceUniqueId = SystemInfo.deviceUniqueIdentifier;          // iOS Android need
    }

    /// <summary>
    /// The handlers were attached only once ready was set, so they are detached only in that case.
    /// </summary>
    public void OnDestroy() {
      if (ready) {
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
      }
    }
    // Log the result of the specified task, returning true if the task
    // completed successfully, false otherwise.
    protected bool LogTaskCompletion(Task task, string operation)
    {
      bool complete = false;
      if (task.IsCanceled) {
        if(GameConfig.IsFC())
        {
            Debug.Log(operation + " canceled.");
        }
      } else if (task.IsFaulted) {
        if(GameConfig.IsFC())
        {
            Debug.Log(operation + " encounted an error.");
        }

        // The task's exception is flattened so each nested failure is logged separately. Firebase
        // errors get a prefix naming the messaging Error value for their code, and these lines are
        // logged whether or not IsFC() is true.
        foreach (Exception exception in task.Exception.Flatten().InnerExceptions) {
          string authErrorCode = "";
          FirebaseException firebaseEx = exception as FirebaseException;
          if (firebaseEx != null) {
            authErrorCode = String.Format("Error.{0}: ",
              ((Firebase.Messaging.Error)firebaseEx.ErrorCode).ToString());
          }
          Debug.Log(authErrorCode + exception.ToString());
        }
      } else if (task.IsCompleted) {
        if(GameConfig.IsFC())
        {
            Debug.Log(operation + " completed");
        }
        complete = true;
      }
      return complete;
    }
}
