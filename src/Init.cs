/*
 * Sets up a scene with a truck and trailer: Awake loads both from Resources by names saved in
 * PlayerPrefs, strips truck parts, joins them through Utils.ConnectTrailer and places the shadow.
 * Start begins Set, which a second later freezes both bodies, disables their Wheel components,
 * adds Spin to some wheel meshes and enables MoveRoad. Update moves this object toward startMarker
 * only after Set completes.
 */
using UnityEngine;
using System.Collections;
using System;

public class Init : MonoBehaviour {
    GameObject truck, trailer, shadow;
    bool animate;
    
    public Vector3 startMarker;

    void Awake()
    {
        // A stored value of 0 moves the Play button down to y -50; if nothing is stored, the
        // default of 1 leaves it in place.
        if (PlayerPrefs.GetInt("ads",1) == 0)
        {
            GameObject.Find("WelcomeScreen/UI/Play").GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -50, 0);
        }
        AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1);
        string tr = PlayerPrefs.GetString("Truck", "Iveco");
        truck = (GameObject)Instantiate(Resources.Load("Truck/" + tr), new Vector3(0, 0, 9.85f), Quaternion.Euler(0, 270, 0));
        // Removes this copy's sound, damage and dashboard parts, then names it after the saved
        // truck key.
        Destroy(truck.GetComponent<SoundController>());
        Destroy(truck.GetComponent<TruckDamage>());
        Destroy(truck.transform.FindChild("DashBoard").gameObject);
        truck.name=tr;

        string chosen = String.Empty;

        // The trailer name is the first '|'-separated field of the saved job, so a job starting
        // with "Tanker|" loads Trailer/Tanker.
        if (PlayerPrefs.GetString("CurrentJob", String.Empty) != String.Empty)
        {
            chosen = PlayerPrefs.GetString("CurrentJob", String.Empty).Split('|')[0];
        }
        else { chosen = "Tanker"; }
        trailer = (GameObject)Instantiate(Resources.Load("Trailer/"+chosen), new Vector3(20f, 0, 9.85f), Quaternion.Euler(0, 270, 0));
        trailer.name=chosen;
        foreach (Transform wheel in trailer.transform.Find("Wheels").transform)
        {
            wheel.GetComponent<Wheel>().setFalse = false;
        }
        Utils.ConnectTrailer(truck, trailer);

        shadow = GameObject.Find("shadow");
        SetShadow(tr);
    }

    /// <summary>
    /// Any truck name not listed keeps x at 0.20; y and z are fixed.
    /// </summary>
    private void SetShadow(string SelectedTruck)
    {
        float x=0.20f;
        if(SelectedTruck=="Kenworth_W900")
        {
            x=10.32f;
        }
        else if (SelectedTruck == "Renault")
        {
            x = 11.51f;
        }
        else if(SelectedTruck=="Daf" || SelectedTruck=="Iveco")
        {
            x = 11.29f;
        }
        else if (SelectedTruck == "Ford")
        {
            x = 10.76f;
        }
        else if (SelectedTruck == "LoneStar" || SelectedTruck == "Kenworth_T680" || SelectedTruck == "Peterbilt" || SelectedTruck == "Volvo")
        {
            x = 10.35f;
        }
        else if (SelectedTruck == "Freightliner")
        {
            x = 10.4f;
        }
        shadow.transform.position = new Vector3(x, 0.04f, 9.67f);
    }
    
    void Start () {
        StartCoroutine(Set());
        startMarker = new Vector3(-4.39f, 2.57f, 15.68f);
    }
    public IEnumerator Set()
    {
        yield return new WaitForSeconds(1);
        // If anything below throws, the empty catch ends Set with animate still false, so Update
        // never moves this object.
        try
        {
            truck.GetComponent<Rigidbody>().isKinematic = true;
            trailer.GetComponent<Rigidbody>().isKinematic = true;
                // The truck's wheel parent is named "wheels" and the trailer's "Wheels"; Spin goes
                // only on the first child of wheels named with "fr" or "rr".
                foreach (Transform wheel in truck.transform.Find("wheels").transform)
                {
                    wheel.GetComponent<Wheel>().enabled = false;
                    if(wheel.name.ToLower().Contains("fr") || wheel.name.ToLower().Contains("rr"))
                    {
                        wheel.GetChild(0).gameObject.AddComponent<Spin>();
                    }
                }
                foreach (Transform wheel in trailer.transform.Find("Wheels").transform)
                {
                    wheel.GetComponent<Wheel>().enabled = false;
                    if (wheel.name.ToLower().Contains("fr") || wheel.name.ToLower().Contains("rr"))
                    {
                        wheel.GetChild(0).gameObject.AddComponent<Spin>();
                    }
                }
                GameObject.Find("road").GetComponent<MoveRoad>().enabled=true;
            animate = true;
        }
        catch { }
    }
    void Update()
    {
        if(animate)
        {
            transform.position = Vector3.Lerp(transform.position, startMarker, Time.deltaTime * 1.5f);
            // Lerp closes only a fraction of the gap each frame (about 2.5% at 60 fps), so x would
            // not land exactly on -4.39; the loop stops 0.03 short of it.
            if(transform.position.x >= -4.42f)
            {
                animate = false;
            }
        }
    }
}
