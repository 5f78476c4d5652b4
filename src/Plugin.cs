/*
 * Adds a postfix to FejdStartup.Update that, while the app is focused, reads the saved limit at
 * most every 0.5 s of unscaled time and applies it as the target frame rate, then clamps
 * vSyncCount to 1. Awake must run PatchAll for any of this to happen, and all state lives in
 * static fields kept across frames.
 */
using BepInEx;
using HarmonyLib;
using UnityEngine;

namespace MenuFpsUnlock
{
    [BepInPlugin("local.valheim.menufpsunlock", "Menu FPS Unlock", "1.2.0")]
    public class Plugin : BaseUnityPlugin
    {
        private void Awake()
        {
            // Applies every HarmonyPatch-attributed class in this assembly, MenuPatch included.
            new Harmony("local.valheim.menufpsunlock").PatchAll();
        }
    }

    [HarmonyPatch(typeof(FejdStartup), "Update")]
    internal static class MenuPatch
    {
        private const string LimitKey = "FPSLimit";

        private static float _nextRead;
        private static bool _warned;
        private static bool _vsyncLogged;
        /// <summary>
        /// -1 is Unity's default target frame rate, used here until the first read and whenever no
        /// positive limit is saved.
        /// </summary>
        private static int _fps = -1;

        private static void Postfix()
        {
            if (!Application.isFocused) return;

            // Re-read the configured limit from PlayerPrefs twice a second.
            if (Time.unscaledTime >= _nextRead)
            {
                _nextRead = Time.unscaledTime + 0.5f;
                if (PlayerPrefs.HasKey(LimitKey))
                {
                    int limit = PlayerPrefs.GetInt(LimitKey);
                    // Zero or negative saved values become -1, so 0 gives -1 and 60 gives 60.
                    _fps = limit > 0 ? limit : -1;
                }
                else
                {
                    _fps = -1;
                    if (!_warned)
                    {
                        _warned = true;
                        Debug.LogWarning("[MenuFpsUnlock] PlayerPrefs key 'FPSLimit' not found; menu FPS will be uncapped.");
                    }
                }
            }

            // Writes only when the value differs, so an unchanged limit is not reassigned every
            // frame.
            if (Application.targetFrameRate != _fps)
            {
                Application.targetFrameRate = _fps;
            }

            if (QualitySettings.vSyncCount > 1)
            {
                if (!_vsyncLogged)
                {
                    _vsyncLogged = true;
                    Debug.Log("[MenuFpsUnlock] Menu set vSyncCount=" + QualitySettings.vSyncCount.ToString() + "; forcing 1.");
                }
                // The clamp runs on every frame, so a later increase is forced back to 1 again,
                // but it is logged only once.
                QualitySettings.vSyncCount = 1;
            }
        }
    }
}
