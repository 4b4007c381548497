/*
 * Sends screen-view and event hits to the Google Analytics Measurement Protocol as form posts.
 * Awake keeps one persistent instance in the static field and destroys later copies, so callers
 * reach it through instance, which stays null until an Awake has run. Each Track method checks the
 * configured fields, builds a form holding the shared protocol fields plus its hit-specific ones,
 * and fires the request without waiting for a reply.
 */
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    private const string ANALYTICS_URL = "http://www.google-analytics.com/collect";
    public static GoogleAnalytics instance;

    public string propertyID;
    public string appName;
    public string appVersion;

    private string clientID;

    void Awake()
    {
        // Any later copy is destroyed at once so instance keeps pointing to the first one that
        // woke.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            // The device identifier serves as the client ID, so hits from one device are grouped
            // as one user.
            clientID = SystemInfo.deviceUniqueIdentifier;
        }
    }

    /// <summary>
    /// Logs each missing or malformed setting and returns false if any was found; the property ID
    /// must begin with UA-, compared ignoring case.
    /// </summary>
    public bool VerifyInstanceSetup()
    {
        bool validSetup = true;

        if (propertyID == null)
        {
            Debug.LogError("[GoogleAnalytics]: PropertyID not set! Needs to be set to your ID (Format: UA-XXXX-Y) before using GoogleAnalytics.");
            validSetup = false;
        }
        else if (!propertyID.StartsWith("UA-", StringComparison.CurrentCultureIgnoreCase))
        {
            Debug.LogError("[GoogleAnalytics]: The PropertyID you have specified does not seem to be right. It must be the ID Goole Analytics provides. It should have the following format: UA-XXXX-Y");
            validSetup = false;
        }

        if (appName == null || appName.Length == 0)
        {
            Debug.Log("[GoogleAnalytics]: You need to provide a valid appName. This will generally be the name of your application, though it doesn't really need to match it exactly.");
            validSetup = false;
        }

        if (appVersion == null || appVersion.Length == 0)
        {
            Debug.Log("[GoogleAnalytics]: You need to provide a valid appVersion. This is the name (not the number) of your App's version. For instance, '2.0.0'. This is used by Google Analytics to provide different stats for each version");
            validSetup = false;
        }

        return validSetup;
    }

    private WWWForm CreateBaseForm(string hitType)
    {
        WWWForm form = new WWWForm();

        // Protocol version 1; these six fields are sent with every hit.
        form.AddField("v", 1); // version
        form.AddField("tid", propertyID);
        form.AddField("cid", clientID);
        form.AddField("t", hitType); // event hit type
        form.AddField("an", appName); // app name
        form.AddField("av", appVersion); // app version

        return form;
    }

    public void TrackScreen(string screen)
    {
        // The check only logs; the hit is still built and posted when it returns false.
        VerifyInstanceSetup();

        WWWForm form = CreateBaseForm("appview");
        form.AddField("cd", screen);

        DoHTTPPost(form);
    }

    public void TrackEvent(string category, string action)
    {
        VerifyInstanceSetup();

        WWWForm form = CreateBaseForm("event");
        form.AddField("ec", category);
        form.AddField("ea", action);

        DoHTTPPost(form);
    }

    private void DoHTTPPost(WWWForm form)
    {
        // The WWW object starts the POST on creation; no reference is kept, so the response and
        // any error are never read.
        new WWW(ANALYTICS_URL, form);
    }
}
