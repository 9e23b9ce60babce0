using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;
using BO.Global;

namespace ELNOVO.Manager
{
    /// <summary>
    /// Chooses the interface language and font, then schedules the reminder, which depends on
    /// GLOBAL.sLocale set here.
    /// </summary>
    public class LocalizationMgr : MonoBehaviour
    {
        public static LocalizationMgr Inst = null;
        LanguageManager languageManager;

        List<string> currentLanguageKeys;

        List<SmartCultureInfo> availableLanguages;
        Font myFont;

        // Use this for initialization
        void Start()
        {
            Inst = this;

            // Obtain a reference to the instance so you can use the methods
            // to change languages and obtain data from the manager.
            languageManager = LanguageManager.Instance;

            // Make LanguageManager check for device language
            // and switch to it if it's supported.
            SmartCultureInfo deviceCulture = languageManager.GetDeviceCultureIfSupported();

            Debug.Log("deviceCulture : " + deviceCulture);

            if (deviceCulture != null)
            {
                // Found a device culture and is supported in the project, setting to new culture.
                // You can also serialize the culture name to save the setting and load a special culture.
                languageManager.ChangeLanguage(deviceCulture);
            }
            else
            {
                // The device culture is not found or is not supported, keeping default.
                Debug.Log("The device language is not available in the current application. Loading default.");
            }

            // Make sure you have saved your languages after you have make your 
            // changes in the SmartLocalization window.
            if (languageManager.NumberOfSupportedLanguages > 0)
            {
                // Obtain all keys of the current language
                currentLanguageKeys = languageManager.GetAllKeys();

                // List all culture info from the languages that are loaded and supported in this application.
                availableLanguages = languageManager.GetSupportedLanguages();
            }
            else
            {
                Debug.LogError("No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
            }

            // The font is taken from the language active at this point, before the explicit switch
            // below, so it is not refreshed on later changes.
            SetFont();


            // This is the SystemLanguage enum name, such as "Korean", not a culture code;
            // NotificationMgr compares against the same names.
            GLOBAL.sLocale = Application.systemLanguage.ToString();

            // ensure that no duplicate delegate handlers are set
            LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;

            // This explicit choice overrides the device-culture switch above; every language other
            // than Korean and Russian falls back to en-US.
            if (GLOBAL.sLocale.Equals(SystemLanguage.Korean.ToString()))
            {
                Debug.Log("ko");
                LanguageManager.Instance.ChangeLanguage("ko-KR");
            }
            else if (GLOBAL.sLocale.Equals(SystemLanguage.Russian.ToString()))
            {
                Debug.Log("ru");
                LanguageManager.Instance.ChangeLanguage("ru");
            }
            else
            {
                LanguageManager.Instance.ChangeLanguage("en-US");
            }

            // This has to run after sLocale is set so the reminder is written in the matching
            // language.
            NotificationMgr.Inst.SetNoti();
        }

        void OnDestroy()
        {
            Debug.Log("LocalizationMgr OnDestroy");
            // Checks HasInstance first so that shutdown does not create a new LanguageManager just
            // to unsubscribe.
            if (LanguageManager.HasInstance)
            {
                // ensure that no duplicate delegate handlers are set
                LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
            }
        }

        void OnLanguageChanged(LanguageManager languageManager)
        {
            Debug.Log("OnLanguageChanged");
            //Get the new keys based on the new language
            currentLanguageKeys = languageManager.GetAllKeys();
        }

        private void SetFont()
        {
            myFont = languageManager.GetFont("Font");
        }

        public Font GetFont()
        {
            return myFont;
        }
    }
}
