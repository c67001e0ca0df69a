/*
 * Checks that GVAdsManager.instance stays the same live object across a scene load and that only
 * one object of that name exists.
 */
using UnityEngine;
using Xunit;

public class SingletonTests : Play
{
    [Fact]
    public void MonoSingleton_gives_one_instance_that_survives_scene_loads()
    {
        Open("MainMenu");
        var ads = GVAdsManager.instance;
        Assert.Same(ads, GVAdsManager.instance);
        Engine.Load("VehicleSelection");
        Assert.Same(ads, GVAdsManager.instance);
        Assert.True(ads);
        Assert.Single(Engine.objects, o => o.name == "GVAdsManager");
    }
}
