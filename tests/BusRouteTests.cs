/*
 * Drives a bus route game scene that StartRoute builds by hand around one GamePlayController:
 * camera, two buses, three stops, one passenger and the panels. The mission and vehicle indexes go
 * into the saved values "SM" and "SV", and each test then feeds triggers, collisions, clicks and
 * time steps. The tests check panels, texts, time scale and saved values. The route, passenger and
 * camera fields are set anew each time StartRoute loads the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BusRouteTests : GameTest
{
    GamePlayController route;
    passangerController passenger;
    RCC_Camera mainCamera;

    /// <summary>The game scene of the bus route: camera, two bus prefabs, three stops, each with its bus
    /// stop and parking zones, one passenger and the panels.</summary>
    void StartRoute(int mission, int vehicle)
    {
        // Written before the load, so the scene built below starts on this mission and vehicle.
        PlayerPrefs.SetInt("SM", mission);
        PlayerPrefs.SetInt("SV", vehicle);
        Load("game", () =>
        {
            mainCamera = Make.Add<RCC_Camera>("Main Camera", null);
            mainCamera.gameObject.tag = "MainCamera";
            route = Make.Add<GamePlayController>("GameManager", null);
            route.Bus = Enumerable.Range(1, 2).Select(n =>
            {
                GameObject bus = Host.Prefab("Bus " + n);
                bus.tag = "Bus";
                bus.AddComponent<vehicalController>();
                return bus;
            }).ToArray();
            route.StartP = Enumerable.Range(0, 3).Select(i => Make.Child("Start " + i, null)).ToArray();
            // Only Start 1 is moved, to z 100. The later check that the bus of vehicle 1 stands at
            // z 0 then shows its start point is not picked by the vehicle index.
            route.StartP[1].transform.position = new Vector3(0, 0, 100);
            route.Missions = Enumerable.Range(1, 3).Select(n => Make.Child("Stop " + n, null, false)).ToArray();
            route.BusStops = route.Missions.Select(stop => Make.Add<Collider>("BusStop", stop).gameObject).ToArray();
            route.BusStops.ToList().ForEach(zone => zone.tag = "BusStop");
            // Each stop gets its BusStop zone first and its Parking zone second, so child 1 of a
            // stop is the parking zone the bus drives into later.
            route.Missions.ToList().ForEach(stop => Make.Add<Collider>("Parking", stop).gameObject.tag = "Parking");
            passenger = Make.Add<passangerController>("Passenger", null);
            passenger.gameObject.AddComponent<Animator>();
            passenger.transform.position = new Vector3(10, 0, 0);
            passenger.p = Make.Child("Waiting", null);
            route.next = Make.Child("Next", null);
            route.TimeTxt = Make.Add<Text>("Time", null);
            route.Earning = Make.Add<Text>("Earning", null);
            route.timecost = Make.Add<Text>("TimeLeft", null);
            route.Pause = Make.Child("Pause", null, false);
            route.LevelFailed = Make.Child("LevelFailed", null, false);
            route.Levelcomplete = Make.Child("LevelComplete", null, false);
            route.gameplay = Make.Child("GamePlay", null);
            route.SettingPanel = Make.Child("Settings", null, false);
        });
        Host.Step(0.5f);
    }

    [Fact]
    public void ABusMissionBoardsAtTheStopAndCompletesAtTheParking()
    {
        PlayerPrefs.SetInt("lock", 1);
        PlayerPrefs.SetInt("PlayerCoin", 100);
        StartRoute(0, vehicle: 1);
        // Vehicle 1 selects the second prefab, "Bus 2", which must be active and followed by the
        // camera.
        GameObject bus = route.CurrentBus;
        Assert.Equal("Bus 2", bus.name);
        Assert.Equal(0, bus.transform.position.z);
        Assert.True(bus.activeInHierarchy);
        Assert.Same(bus.transform, mainCamera.playerCar);
        Assert.True(route.Missions[0].activeSelf);

        // Reaching the stop's zone hides that zone and sets the passenger walking.
        bus.SendMessage("OnTriggerEnter", route.BusStops[0].GetComponent<Collider>());
        Host.Step(1f);
        Assert.False(route.BusStops[0].activeSelf);
        Assert.True(passenger.GetComponent<Animator>().GetBool("Walk"));
        // The passenger starts at x 10 and is near x 8 after one second, about 2 units a second,
        // so within 5.5 s in all it has reached the bus's x.
        Assert.Equal(8f, passenger.transform.position.x, 1);

        Host.Step(4.5f);
        Assert.Equal(bus.transform.position.x, passenger.transform.position.x);
        // The collision with the bus boards the passenger: the passenger and its waiting marker
        // hide, and the route moves from stop 0 to stop 1.
        passenger.gameObject.SendMessage("OnCollisionEnter", new Collision(bus));
        Host.Frame();
        Assert.False(passenger.gameObject.activeSelf || passenger.p.activeSelf);
        Assert.True(route.Missions[1].activeSelf && !route.Missions[0].activeSelf);

        bus.SendMessage("OnTriggerEnter", route.Missions[1].transform.GetChild(1).GetComponent<Collider>());
        Host.Frame();
        Assert.True(route.Levelcomplete.activeSelf);
        // Coins go from 100 to 3600, the 3500 shown as earnings, and "lock" rises from 1 to 3 once
        // mission 0 is done.
        Assert.Equal(3600, PlayerPrefs.GetInt("PlayerCoin"));
        Assert.Equal("3500", route.Earning.text);
        Assert.Equal("59", route.timecost.text);
        Assert.Equal(3, PlayerPrefs.GetInt("lock"));

        // Next moves the saved mission on to 2 and shows stop 2 with a time of 70.
        route.OnClickNext();
        Host.Frame();
        Assert.Equal("70", route.TimeTxt.text);
        Assert.Equal(2, PlayerPrefs.GetInt("SM"));
        Assert.True(route.Missions[2].activeSelf);
    }

    [Fact]
    public void TheCountdownFailsTheMissionOnce()
    {
        StartRoute(1, vehicle: 0);
        // Mission 1 has not failed after 64 s but has after 65, with the clock shown as 0 and time
        // nearly stopped.
        Host.Step(64f);
        Assert.False(route.LevelFailed.activeSelf);
        Host.Step(1f);
        Assert.True(route.LevelFailed.activeSelf);
        Assert.Equal("0", route.TimeTxt.text);
        Assert.Equal(0.0001f, Time.timeScale);

        // The panel is hidden and time restored by hand, so the extra second shows the failure is
        // not raised a second time.
        route.LevelFailed.SetActive(false);
        Time.timeScale = 1;
        Host.Step(1f);
        Assert.False(route.LevelFailed.activeSelf);
    }

    [Fact]
    public void PauseSettingsRestartAndMainMenu()
    {
        StartRoute(0, vehicle: 0);
        route.OnclickPause();
        Assert.True(route.Pause.activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
        route.OnClickSetting();
        Assert.True(route.SettingPanel.activeSelf && !route.Pause.activeSelf);
        route.OnClickSettingClose();
        route.OnClickResume();
        Assert.False(route.Pause.activeSelf || route.SettingPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Restart reloads the scene, so the route field now holds a new controller from the fresh
        // build.
        GamePlayController before = route;
        route.OnClickRestart();
        Host.Frame();
        Assert.NotSame(before, route);
        Assert.Equal("game", Host.SceneName);

        route.OnClickMainMenu();
        Host.Frame();
        Assert.Equal("home", Host.SceneName);
    }
}
