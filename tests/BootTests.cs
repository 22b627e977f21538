/*
 * Starts the intro controller in a fresh host and checks which level it asks for first, together
 * with the language and location it leaves behind, both with no config and with a saved one.
 */
using System;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// chetoMode is set right after the controller is added, before any engine step. The boot
    /// result is the first level requested within ten steps.
    /// </summary>
    static string Boot(bool chetoMode = true)
    {
        var intro = Host.Add<IntroController>("IntroController");
        intro.chetoMode = chetoMode;
        Assert.True(Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 10));
        return Engine.LevelsRequested[0];
    }

    [Fact]
    public void Boot_without_config_takes_the_machine_language_and_asks_for_the_loader()
    {
        Host.Fresh();
        // With no saved config the language comes from LANG, so "eu_ES.UTF-8" must end up as "EU".
        Environment.SetEnvironmentVariable("LANG", "eu_ES.UTF-8");
        Assert.Equal("loader", Boot());
        Assert.Equal("EU", _Flags.GetConfigStatus("language"));
        Assert.StartsWith("Si te sientes perdido", LangManager.GetRandomTip());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Boot_keeps_the_saved_language_and_outside_cheat_mode_wakes_in_the_bedroom()
    {
        Host.Fresh();
        Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
        Host.Add<statsManager>("StatsManager");
        // Steps once so the stats manager is running before the config is saved. Clearing the
        // language afterwards leaves only the saved file to give "IT" at boot, ahead of the en_GB
        // in LANG.
        Engine.Step();
        _Flags.SetConfigStatus("language", "IT");
        _Flags.SaveConfig();
        _Flags.SetConfigStatus("language", "");

        Assert.Equal("dormitorio", Boot(chetoMode: false));
        Assert.Equal("IT", _Flags.GetConfigStatus("language"));
        Assert.Equal("puerta", _Flags.GetFlagValue("entry"));
        Assert.Equal("dormitorio", _Flags.GetFlagValue("location"));
        Assert.Equal(0, PlayerPrefs.GetInt("DormitorioOrigen", -1));
    }
}
