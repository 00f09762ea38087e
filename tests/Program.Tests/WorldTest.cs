/*
 * Base class for engine tests: the constructor clears environment overrides and static game flags,
 * then resets the host, and Dispose resets it again.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Disabling parallelization stops tests that share the global engine from running at once.
/// </summary>
[CollectionDefinition("World", DisableParallelization = true)]
public class WorldCollection { }

/// <summary>The engine is global: every test runs in one collection, each from a fresh world.</summary>
[Collection("World")]
public abstract class WorldTest : IDisposable
{
    protected WorldTest()
    {
        Environment.SetEnvironmentVariable("UNITY_LANGUAGE", null);
        Environment.SetEnvironmentVariable("UNITY_PREFS", null);
        // Maps a remote URL prefix onto the local stubs/moregames folder under the host root.
        Environment.SetEnvironmentVariable("UNITY_URL_MAP",
            "http://203.0.113.10/=file://" + Path.Combine(Host.RootPath, "stubs", "moregames") + "/");
        UnityEngine.Advertisements.Advertisement.ready = false;
        Host.Echo = false;
        GameManager.cur_level = 0;
        GameManager.storeInitOk = false;
        Host.Reset();
    }

    protected static string Run(string script) => Host.Run(script);

    /// <summary>
    /// The override stays set until the next test's constructor clears it.
    /// </summary>
    protected static void Language(string name) => Environment.SetEnvironmentVariable("UNITY_LANGUAGE", name);

    public void Dispose() => Host.Reset();
}
