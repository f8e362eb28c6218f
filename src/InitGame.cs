/*
 * Sets up a driving session when the scene loads and stores its state when the scene ends or the
 * app loses focus or pauses. Awake loads the saved map, spawns the iTS resource and hands its
 * TSMainManager to the child spawner, then finds the object tagged Truck and links the main camera
 * and skidmarks to it. Start, which Unity runs after every Awake, applies the other saved
 * preferences to the truck, sky and UI and caches the fuel tank, fuel slider and navigation
 * camera. LateUpdate uses those cached references every frame, and SaveGame writes time, pose and
 * fuel back to PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <exclude />
public class InitGame : MonoBehaviour
{
    Text fps;
    bool isRescueShowing; // bu flag, mahsureti kurtarma paneli birden fazla kez calistirmamak icin eklendi
    [HideInInspector]
    public bool isNavClosed;
    /// <summary>
    /// truck is found by tag in Awake, and every later method reads it, so the scene must contain
    /// an object tagged Truck.
    /// </summary>
    GameObject truck, currentTrailer;
    Transform navCam;
    FuelTank ft;
    Slider fuelSlider;
    string currentMapName = string.Empty;

    void Awake()
    {
        // With no stored volume, the key defaults to 1, which is full volume.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1);
		
		currentMapName = PlayerPrefs.GetString("CurrentMap", "Paris");
		Utils.LoadMap(currentMapName);
        GameObject its = Instantiate(Resources.Load("iTS")) as GameObject;
        // The manager is assigned before the spawner is activated, so the spawner already has it
        // when activation runs its enable callbacks.
        transform.FindChild("iTSSpawner").GetComponent<TSTrafficSpawner>().manager = its.GetComponent<TSMainManager>();
        transform.FindChild("iTSSpawner").gameObject.SetActive(true);
        truck = GameObject.FindWithTag("Truck");
        // If either lookup throws, the error is swallowed. A missing main camera also skips the
        // skidmark assignment, since it comes second in the same block.
        try
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCameras>().target = truck.transform;
            truck.GetComponent<CarDynamics>().skidmarks = GameObject.Find("Skidmarks").GetComponent<Skidmarks>(); //Izlerinizin gozukmesi icin kullanilan script. 
        }
        catch { }
    }

    void Start()
    {
        // The tutorial panel shows whenever "Tut" is absent or stored as 0.
        if (PlayerPrefs.GetInt("Tut", 0) == 0)
        {
            GameObject.Find("UI").transform.FindChild("Tut").gameObject.SetActive(true);
        }

        GameObject.Find("InGame").transform.FindChild("SkyDome").GetComponent<TOD_Sky>().Cycle.Hour = PlayerPrefs.GetFloat("Time", 12.0f); //Gunun zaman degerini burada ayarliyoruz.
        GameObject.Find("InGame").transform.FindChild("SkyDome").gameObject.SetActive(true);
        navCam = GameObject.Find("InGame/NavCam").transform;
        // Time.timeScale is global and outlives a scene load, so a value of 0 left by a paused
        // menu is reset here.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        // The stored string goes through bool.Parse, so the default "false" gives no shadows and a
        // stored "True" gives hard shadows.
        if (!bool.Parse(PlayerPrefs.GetString("Shadows", "false")))
        {
            GameObject.Find("InGame").transform.FindChild("SkyDome/Light").GetComponent<Light>().shadows = LightShadows.None;
        }
        else
        {
            GameObject.Find("InGame").transform.FindChild("SkyDome/Light").GetComponent<Light>().shadows = LightShadows.Hard;
        }

        float curFuel = PlayerPrefs.GetFloat("Fuel", 100f);
        ft = truck.transform.FindChild("FuelTank").GetComponent<FuelTank>();
        fuelSlider = GameObject.Find("UI/Header/GasAndDamage/Gas").GetComponent<Slider>();

        // For example, a saved 150 with a tankCapacity of 100 loads as 100, while a saved 40 loads
        // as 40.
        if (curFuel > ft.tankCapacity) //Depodaki mevcut yakıtın kaydedilen yakıttan buyuk olmasi halinde problem yaratmamasi icin 2 farkli secenek kullanilmistir. 
        {
            ft.currentFuel = ft.tankCapacity;
        }
        else
        {
            ft.currentFuel = curFuel;
        }
        GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<Slider>().value = PlayerPrefs.GetFloat("TruckDamage", 1f); //Hasar miktari burada ayarlaniyor.

        if (Application.platform != RuntimePlatform.Android) //Android disi platformlarda kullanicidan gelen secenek alinmamistir.
        {
            truck.GetComponent<CarDynamics>().controller = CarDynamics.Controller.axis; //Analog kont kullanilmistir.
            Destroy(truck.GetComponent<MobileCarController>()); //Mobil (Tas/Dokunma) secenegi iptal edilmistir.
            truck.AddComponent<AxisCarController>(); //Analog ataniyor.
            truck.GetComponent<Drivetrain>().autoReverse = true; //Otomatik vitesi baslatiyor.
            truck.GetComponent<Drivetrain>().gear = 2; //Varsayilan vitesi 2. (Duzeltiliyor) 
        }

        // -1 means no saved choice, and then the camera setup below is skipped. Steer is hidden in
        // every case and turned back on only in mode 1.
        int cam = PlayerPrefs.GetInt("Camera", -1);
        truck.transform.FindChild("Steer").gameObject.SetActive(false);
        if (cam != -1)
        {
            Camera Cam = this.GetComponent<Camera>();
            CarCamerasController camControl = this.GetComponent<CarCamerasController>();
            if (cam == 3) //Kamera sekli kayit edilmedigi ve kendi ekleme yaptigimiz icin varsayilan kamera atanir.
            {
                cam = 0;
            }
            camControl.SetCamera(cam, truck.transform, false); //Kamera sekli belirleniyor.
            // Mode 1 shows the interior, interior mirrors and steering wheel and uses a short near
            // clip plane. Every other mode hides them and uses a near plane of 2.
            if (cam == 1) //Kamera sekli 1 oldugunda bu parca kodlar baslatiliyor. Iclerdeki cam kodu.
            {
                Cam.nearClipPlane = 0.3f;
                truck.transform.FindChild("Mirrors/LeftCamera").gameObject.SetActive(true);
                truck.transform.FindChild("Mirrors/ChassisMirror").gameObject.SetActive(false);
                truck.transform.FindChild("Mirrors/InteriorMirrors").gameObject.SetActive(true);
                if (truck.transform.FindChild("Interior"))
                {
                    truck.transform.FindChild("Interior").gameObject.SetActive(true);
                }

                if (truck.transform.FindChild("Steer"))
                {
                    truck.transform.FindChild("Steer").gameObject.SetActive(true);
                }

                Transform light = GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Light").transform;
                // The headlight moves forward to local z 6 in this mode, against z 1 in the other
                // branch.
                light.localPosition = new Vector3(0, 7.35f, 6f);

                try
                {
                    truck.transform.FindChild("HeadLight/Lens").gameObject.SetActive(false);
                }
                catch { }
            }
            else //Kamera sekli 1 disindaki degerleri aldiginda 
            {
                Cam.nearClipPlane = 2f;
                truck.transform.FindChild("Mirrors/LeftCamera").gameObject.SetActive(false);
                truck.transform.FindChild("Mirrors/ChassisMirror").gameObject.SetActive(true);
                truck.transform.FindChild("Mirrors/InteriorMirrors").gameObject.SetActive(false);
                if (truck.transform.FindChild("Interior"))
                {
                    truck.transform.FindChild("Interior").gameObject.SetActive(false);
                }

                if (truck.transform.FindChild("Steer"))
                {
                    truck.transform.FindChild("Steer").gameObject.SetActive(false);
                }

                Transform light = GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Light").transform;
                light.localPosition = new Vector3(0, 7.35f, 1f);

                try
                {
                    truck.transform.FindChild("HeadLight/Lens").gameObject.SetActive(true);
                }
                catch { }
            }
        }

        // When the nav is closed, the map camera is turned off and LateUpdate stops moving it.
        isNavClosed = bool.Parse(PlayerPrefs.GetString("navClosed", "false")); //Navigasyon sol tarafta butonlarin ustunde gozukuyor.
        if (isNavClosed)
        {
            GameObject nav = GameObject.Find("UI").transform.FindChild("Controls/Navigation").gameObject;
            GameObject.Find("InGame").transform.FindChild("NavCam").gameObject.SetActive(false);
            // This is the fixed anchor for the collapsed nav panel, and its button shows the
            // right-arrow sprite.
            nav.GetComponent<RectTransform>().anchoredPosition = new Vector3(-63.8f, -118.9f, 0f);
            nav.transform.FindChild("border/closeNav/Button").GetComponent<Image>().overrideSprite = GameObject.Find("Functions/Buttons").GetComponent<Buttons>().navArrowRight;
        }
        else //Navigasyon sag ust kösede musterilerin, yakit istasyonlarinin, teyp lerin ustunde gozukuyor.
        {
            // NavZoom, 400 by default, becomes the orthographic size, so a larger value shows more
            // of the map.
            GameObject.Find("InGame/NavCam").GetComponent<Camera>().orthographicSize = PlayerPrefs.GetInt("NavZoom", 400); //Zoom amaclandi.
        }
        //This will not show the banner it created, it will hide it.
        if (PlayerPrefs.GetInt("ads", 1) == 1)
        {
            try
            {
                Destroy(GameObject.Find("AdsBan")); //Reklam buttonunu tamamen kaldiriyor.
                // With no stored LastBanner, the id is 0. Any failure in these steps, such as a
                // missing controller instance, is swallowed.
                int adId = PlayerPrefs.GetInt("LastBanner"); //Reklam kapatilinca onceki idsini almaya yariyor.
                GoogleMobileAdBanner banCreated = AndroidAdMobController.instance.GetBanner(adId);
                banCreated.ShowOnLoad = false;
                banCreated.Hide();
                AndroidAdMobController.instance.DestroyBanner(adId);
            }
            catch { }
        }
    }

    void LateUpdate()
    {
        if (!isNavClosed) //Aktifse gelmesini sagliyor.
        {
            // The map camera sits 90 units above the truck and looks straight down. Its yaw
            // matches the truck's heading, so the map turns with the truck.
            navCam.position = new Vector3(truck.transform.position.x, truck.transform.position.y + 90f, truck.transform.position.z);
            navCam.rotation = Quaternion.Euler(90f, truck.transform.rotation.eulerAngles.y, 0);
        }

        // The test is exact equality with 0. Nothing in this class clears isRescueShowing, so
        // Utils.ResqueFor("gas") runs at most once per instance.
        if (ft.currentFuel == 0) //GamePlay'den aldigimiz ft objesine gore hesaplaniyor. 
        {
            fuelSlider.value = 0;
            if (!isRescueShowing)
            {
                isRescueShowing = true;
                Utils.ResqueFor("gas");
            }
        }
        else
        {
            // For example, 37.4 of 100 gives 0.374, which rounds to 0.37. A value of 3 of 100
            // gives 0.03, which is raised to 0.06, so only a tank at exactly 0 shows an empty bar.
            float val = ft.currentFuel / ft.tankCapacity;
            val = (float)Math.Round(val, 2);
            fuelSlider.value = (val < 0.06f) ? 0.06f : val;
        }

        if (Application.platform == RuntimePlatform.Android)
            //Android ise geri tusu ile de pause aciliyor (Pause butonunda da oldugu gibi).
        {
            // GetKey stays true on every frame the key is held. The timeScale check makes the held
            // key do nothing while time is stopped.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (Time.timeScale == 0)
                {
                    return;
                }
                FindObjectOfType<PauseMenuButtons>().OnClick("pause");
            }
        }
    }

    void OnDestroy()
    {
        SaveGame(); //Oyunu kaydediyor.
    }

    /// <summary>
    /// The argument is not taken, so the game saves on both gaining and losing focus.
    /// </summary>
    void OnApplicationFocus()
    {
        SaveGame();
    }

    void OnApplicationPause()
    {
        SaveGame();
    }

    public void SaveGame()
    {
        // A missing SkyDome skips only the time; position and fuel are saved apart from it.
        try
        {
            PlayerPrefs.SetFloat("Time", GameObject.Find("InGame/SkyDome").GetComponent<TOD_Sky>().Cycle.Hour); //Zamanlar sabitleniyor.
        }
        catch
        {
        }
        try
        {
            // The pose is stored as six colon-separated values: position x, y, z and then Euler
            // angles x, y, z, each angle in the 0 to 360 range.
            PlayerPrefs.SetString("LastPosition", truck.transform.position.x + ":" + truck.transform.position.y + ":" + truck.transform.position.z + ":" + truck.transform.rotation.eulerAngles.x + ":" + truck.transform.rotation.eulerAngles.y + ":" + truck.transform.rotation.eulerAngles.z);

            // ft is null if Start has not set it yet, and then the stored fuel is left unchanged.
            if (ft != null) { PlayerPrefs.SetFloat("Fuel", ft.currentFuel); } //PlayerPrefs - daha fazla unity.prefs icin unity websitesine bakiniz.
        }
        catch
        {
        }
    }
}
