/*
 * Handles each pause-screen button through one OnClick keyed by a string. "pause" saves the game,
 * mutes audio, stops time and fills the pause window with the balance, the truck's map marker and
 * either the current job's route or the idle city pins; "continue" reverses the mute, time and UI
 * changes. "cancelJob" removes the trailer, charges half the job value and resets the job display.
 * "settings" copies saved PlayerPrefs into the settings toggles, "mainMenu" restores time and
 * loads Welcome, and "rescue" moves the truck and any trailer to a start point before running
 * "continue". The job comes from CurrentJob split on '|': index 0 plus "(Current)" names the
 * trailer object, 2 is the destination, 3 the value and 4 the origin.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using FluffyUnderware.Curvy;

public class PauseMenuButtons : MonoBehaviour {
    /// <summary>
    /// Shown while paused and hidden again by continue.
    /// </summary>
    public GameObject map;

	public void OnClick (string button) {
        if (button == "pause")
        { 
            GameObject.Find("MainCamera").GetComponent<InitGame>().SaveGame();
            foreach (var a in FindObjectsOfType<AudioSource>()) { a.mute = true; }
            // Time.timeScale 0 freezes physics and scaled-time updates until continue or mainMenu
            // sets it back to 1.
            Time.timeScale = 0;
            // Transform.FindChild is used for the pause parts because they can be inactive, and
            // GameObject.Find does not see inactive objects.
            GameObject content = GameObject.Find("UI").transform.FindChild("Pause/Window/Content").gameObject;
            content.transform.FindChild("Balance").GetComponent<Text>().text = "Balance : $ " + PlayerPrefs.GetFloat("Money", 50000).ToString("N0");
            map.SetActive(true);
            string currentMap = PlayerPrefs.GetString("CurrentMap");

            // A failure while placing the map marker, such as a missing MapInfo, is caught and
            // ignored so the rest of the pause screen still fills in.
            try
            {
				MapInfo mapInfo = GameObject.Find("Map" + currentMap + "/MapInfo").GetComponent<MapInfo>();
                // All route lines are hidden first; the job branch below turns on only the ones
                // for the current job.
                foreach (Transform path in GameObject.Find("Map/Paths").transform)
                {
                    path.gameObject.SetActive(false);
                }
                // City maps place the marker at fixed coordinates; other maps put it on the named
                // spline at PathPercent along it.
                if (mapInfo.IsCity) {
                    GameObject.Find("Map/Canvas/Truck").GetComponent<RectTransform>().anchoredPosition = new Vector3(mapInfo.PosX, mapInfo.PosY, -14);
                }
                else
                {			
                    GameObject.Find("Map/Canvas/Truck").GetComponent<AlignToSpline>().Spline = GameObject.Find("Map/Spline/" + mapInfo.PathName).GetComponent<CurvySpline>();
                    GameObject.Find("Map/Canvas/Truck").GetComponent<AlignToSpline>().Position = mapInfo.PathPercent;
                    GameObject.Find("Map/Canvas/Truck").GetComponent<AlignToSpline>().enabled = true;
                }


            }
            catch
            {
            }

            // An empty CurrentJob string means no job is taken.
            if (PlayerPrefs.GetString("CurrentJob", string.Empty) != string.Empty)
            {
                content.transform.FindChild("CurrentJob/NoJob").gameObject.SetActive(false);
                Transform job = content.transform.FindChild("CurrentJob/Job");
                job.gameObject.SetActive(true);
                
                string[] cJob = PlayerPrefs.GetString("CurrentJob", string.Empty).Split('|');
                job.FindChild("Destination").GetComponent<Text>().text = "Destination : " + cJob[2];
           
                float jobValue = float.Parse(cJob[3]);
                job.FindChild("JobValue").GetComponent<Text>().text = "Job Value : $" + jobValue.ToString("N0");
           
                float TrailerHealth = PlayerPrefs.GetFloat("TrailerDamage", 1f);
                job.FindChild("Damage/TrailerHealth").GetComponent<Slider>().value = TrailerHealth;
           
                float cargoDamage = 0;
                // Same cargo damage rule as the parking payout: half the job value scaled by lost
                // health. Example: value 2000 and health 0.75 give 1000 * 0.25 = 250.
                if (TrailerHealth != 1)
                    cargoDamage = (jobValue / 2) * (1 - TrailerHealth);
           
                job.FindChild("Damage/CargoDamage").GetComponent<Text>().text = "Cargo Damage : $" + cargoDamage.ToString("N0");
                // The cost shown matches the half of the job value that cancelJob takes from
                // Money.
                job.FindChild("Cancel/Text").GetComponent<Text>().text ="Cancel Job (Will Cost $" + (jobValue/2).ToString("N0") + ")";

                string to = cJob[2];
                string from = cJob[4];
                GameObject.Find("Map/Canvas/" + to +"/pin1").gameObject.SetActive(true);
                GameObject.Find("Map/Paths/" + to).gameObject.SetActive(true);
                GameObject.Find("Map/Paths/" + from).gameObject.SetActive(true);

                // Routes that touch Madrid or Rome also need the Connection path, except a trip
                // between those two cities.
                if (to == "Madrid" || to == "Rome" || from == "Madrid" || from == "Rome")
                {
                    if (!(from == "Rome" && to == "Madrid") && !(from == "Madrid" && to == "Rome"))
                    {
                        GameObject.Find("Map/Paths/Connection").gameObject.SetActive(true);
                    }
                }
              
            }
            else
            {
                // With no job, each city hides pin1, the destination marker set above, and shows
                // its normal pin.
                string[] cities = new string[] { "Paris", "Madrid", "Berlin", "Vienna", "Rome" };
                foreach (string city in cities)
                {
                    GameObject.Find("Map/Canvas/" + city + "/pin1").gameObject.SetActive(false);
                    GameObject.Find("Map/Canvas/" + city + "/pin").gameObject.SetActive(true);

                }

                content.transform.FindChild("CurrentJob/NoJob").gameObject.SetActive(true);
                content.transform.FindChild("CurrentJob/Job").gameObject.SetActive(false);
            }
            // The pause window opens, and the driving controls and message panel are hidden.
            GameObject.Find("UI").transform.FindChild("Pause").gameObject.SetActive(true);
            GameObject.Find("UI/Controls").gameObject.SetActive(false);
            GameObject.Find("UI").transform.FindChild("Message").gameObject.SetActive(false);
        } 
        else if (button == "cancelJob")
        {
            // Expects an active job, since the record must have at least four fields for index 3.
            string[] cJob = PlayerPrefs.GetString("CurrentJob", string.Empty).Split('|');
            float jobValue = float.Parse(cJob[3]);
            GameObject truck = GameObject.FindWithTag("Truck");
            // An attached trailer is detached and destroyed; otherwise the loose trailer named
            // from the job with "(Current)" is destroyed if it exists.
            if (truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint")
            {
                GameObject trailer = truck.transform.Find("TrailerConnect").GetComponent<TrailerConnect>().trailer;
                Utils.DisConnectTrailer(truck, trailer);
                Destroy(trailer);
            }
            else {
                GameObject trailer = GameObject.Find(cJob[0] + "(Current)");
                if (trailer != null)
                {
                    Destroy(trailer);
                }
            }
            if (GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap") + "/Nav"))
            foreach (Transform child in GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap") + "/Nav").transform)
            {
                child.gameObject.SetActive(false);   
            }
            PlayerPrefs.SetString("LastTrailerPosition", string.Empty);
            // Half the job value is charged; Money defaults to 50000 when it was never saved.
            PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money", 50000f) - jobValue/2);
            PlayerPrefs.SetString("CurrentJob", string.Empty);
            GameObject.Find("UI").transform.FindChild("Pause/Window/Content").transform.FindChild("CurrentJob/NoJob").gameObject.SetActive(true);
            GameObject.Find("UI").transform.FindChild("Pause/Window/Content").transform.FindChild("CurrentJob/Job").gameObject.SetActive(false);
            GameObject.Find("UI").transform.FindChild("Pause/Window/Content").transform.FindChild("Balance").GetComponent<Text>().text = "Balance : $ " + PlayerPrefs.GetFloat("Money", 50000).ToString("N0");
            // The park spot is found by name anywhere in the scene, while the parking payout uses
            // the current map's path.
            if (GameObject.Find("ParkSpot"))
                Destroy(GameObject.Find("ParkSpot"));
            foreach (GameObject tr in GameObject.FindGameObjectsWithTag("Trailer")) {
                tr.transform.FindChild("Canvas").gameObject.SetActive(true);
            
            }
            // Pins and route lines are reset the same way as in the no-job branch of pause.
            string[] cities = new string[] { "Paris", "Madrid", "Berlin", "Vienna", "Rome" };
            foreach (string city in cities) {
                GameObject.Find("Map/Canvas/" + city + "/pin1").gameObject.SetActive(false);
                GameObject.Find("Map/Canvas/" + city + "/pin").gameObject.SetActive(true);
                
            }

            foreach (Transform path in GameObject.Find("Map/Paths").transform)
            {
                path.gameObject.SetActive(false);
            }
        }
        else if (button == "mainMenu")
        {
            // timeScale is set back first because it is global and is not reset by loading a
            // scene.
            Time.timeScale = 1;
            Application.LoadLevel("Welcome");
        }
        else if (button == "settings")
        {
            GameObject.Find("UI").transform.FindChild("Settings").gameObject.SetActive(true);

            // The saved Quality name is used directly as the name of the toggle to select.
            string quality = PlayerPrefs.GetString("Quality", "Fastest");
            GameObject.Find("UI/Settings/Graphics/Quality/Selects/" + quality).GetComponent<Toggle>().isOn = true;
         
            if (PlayerPrefs.GetInt("ManualGear", 0) == 0)
            {
                GameObject.Find("UI/Settings/Controls/Gearbox/Selects/Automatic").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.Find("UI/Settings/Controls/Gearbox/Selects/Manual").GetComponent<Toggle>().isOn = true;
            }
            // Steering values 0, 1 and 2 select Wheel, Tilt and Buttons; any other value leaves
            // all three toggles unchanged.
            if (PlayerPrefs.GetInt("Steering", 0) == 0)
            {
                GameObject.Find("UI/Settings/Controls/Steering/Selects/Wheel").GetComponent<Toggle>().isOn = true;
            }
            else if (PlayerPrefs.GetInt("Steering", 0) == 1)
            {
                GameObject.Find("UI/Settings/Controls/Steering/Selects/Tilt").GetComponent<Toggle>().isOn = true;
            }
            else if (PlayerPrefs.GetInt("Steering", 0) == 2)
            {
                GameObject.Find("UI/Settings/Controls/Steering/Selects/Buttons").GetComponent<Toggle>().isOn = true;
            }

            if (PlayerPrefs.GetInt("RevLimiter", 0) == 1)
            {
                GameObject.Find("UI/Settings/Controls/RevLimiter/Selects/Yes").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                GameObject.Find("UI/Settings/Controls/RevLimiter/Selects/No").GetComponent<Toggle>().isOn = true;
            }

            // Shadows is stored as a "true" or "false" string, and bool.Parse throws on any other
            // text.
            if (!bool.Parse(PlayerPrefs.GetString("Shadows", "false")))
            {
                GameObject.Find("UI/Settings/Graphics/Shadows/Selects/No").GetComponent<Toggle>().isOn = true;
            }
            else 
            {
                GameObject.Find("UI/Settings/Graphics/Shadows/Selects/Yes").GetComponent<Toggle>().isOn = true;
                GameObject.Find("UI/Settings").transform.FindChild("ShadowSure").gameObject.SetActive(false);
            }

            // Volume defaults to full, 1.
            GameObject.Find("UI/Settings/Sound/Slider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("Volume", 1);

        }
        else if (button == "continue")
        {
            
            // Undoes what pause set: map hidden, audio unmuted, time at 1, pause window closed and
            // controls shown.
            map.SetActive(false);
            foreach (var a in FindObjectsOfType<AudioSource>()) { a.mute = false; }
            Time.timeScale = 1;
            // GameObject.Find works here because the pause window is active while paused.
            GameObject.Find("UI/Pause").SetActive(false);
            GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
        }
        else if (button == "rescue")
        {
                // if there is not any additional start point, put rescue truck to the start location of route 1, otherwise choice from free start points

            GameObject startPoints = GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap")).transform.FindChild("Points/StartPoints").gameObject;
            // These defaults are overwritten either by a chosen start point or by start point "1"
            // below.
            Vector3 position = new Vector3();
            Quaternion rot = new Quaternion();

            StartPoint sPoint = null;
            bool isFree = false;
            GameObject truck = GameObject.FindWithTag("Truck");
            // With a trailer attached, only start points that allow the job's destination are
            // accepted, and rejected names are passed back to FindStartPoint through trys.
            if (truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint")

            {
                List<string> trys = new List<string>();
                string[] cJob = PlayerPrefs.GetString("CurrentJob", string.Empty).Split('|');
                string to = cJob[2];

                // The loop ends when a matching start point is found, or when FindStartPoint returns
                // null because no point fits.
                while (sPoint == null)
                {
                  
                    GameObject newTry = Utils.FindStartPoint(startPoints, trys);
                    if (newTry != null)
                    {
                        StartPoint spoint = newTry.gameObject.GetComponent<StartPoint>();
                        // Example: with destination Rome, a point is taken only if its ToRome flag
                        // is set.
                        if (to == "Paris" && spoint.ToParis || to == "Berlin" && spoint.ToBerlin || to == "Vienna" && spoint.ToVienna || to == "Rome" && spoint.ToRome || to == "Madrid" && spoint.ToMadrid)
                        {
                            position = newTry.transform.position;
                            rot = newTry.transform.rotation;
                            isFree = true;
                            sPoint = spoint;
                            break;
                        }
                        trys.Add(newTry.name);
                    }
                    else
                    {
                        // When no point is left, isFree stays false and start point "1" is used
                        // below.
                        break;
                    }
                }
            }
            else { 
                // Without a trailer, any point FindStartPoint returns is taken.
                GameObject newTry = Utils.FindStartPoint(startPoints, new List<string>()); 
                if (newTry != null)
                {
                    position = newTry.transform.position;
                    rot = newTry.transform.rotation;
                    isFree = true;
                    sPoint = newTry.gameObject.GetComponent<StartPoint>();
                }
            }
            // Falls back to start point "1" when no free or matching point was found.
            if (!isFree)
            {
                Transform route = startPoints.transform.FindChild("1");
                position = route.position;
                rot = route.rotation;
            }
           
            if (truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint")
            {
                // The trailer is placed on the point, and the truck is moved to the trailer's
                // Anchor with the same rotation so the two stay lined up.
                GameObject trailer = truck.transform.FindChild("TrailerConnect").GetComponent<TrailerConnect>().trailer;
                trailer.transform.position = position;
                trailer.transform.rotation = rot;

                Transform tAnchor = trailer.transform.FindChild("Anchor");
                truck.transform.position = new Vector3(tAnchor.transform.position.x, tAnchor.transform.position.y, tAnchor.transform.position.z);
                truck.transform.rotation = rot;
            }
            else
            {

                truck.transform.position = position;
                truck.transform.rotation = rot;
            }
            // Rescue ends by resuming play through the continue branch.
            OnClick("continue");
        }
	}
}
