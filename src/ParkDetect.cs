/*
 * Tracks how close a truck with a trailer is to this park spot and, once it scores full marks,
 * settles the current job. While a collider tagged TruckWithTrailer contains the spot's position
 * and a trailer is attached, OnTriggerStay shows a slider and turns squared distance into a
 * percentage. At 100 it starts the checkSuccess coroutine once. After two seconds Success rechecks
 * the percentage, adds the job value minus cargo damage to Money, updates achievements and the
 * leaderboard, then removes the trailer and clears the job.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ParkDetect : MonoBehaviour {
    GameObject truck;
    GameObject slider;
    Slider Progress;
    Text ProgressPerc;
    Message messageManager;
    /// <summary>
    /// True while the progress slider is shown, so it is not re-enabled or re-hidden on every
    /// physics step.
    /// </summary>
    bool aktif;
    int yuzde;
    /// <summary>
    /// Set when checkSuccess starts so the coroutine is not started again on each step; Success
    /// clears it when the score has dropped.
    /// </summary>
    bool timeout;
    /// <summary>
    /// Once set, OnTriggerStay ignores all contacts, so a spot pays out only once.
    /// </summary>
    bool success;
    void Start()
    {
        truck = GameObject.FindWithTag("Truck");
        // Transform.FindChild reaches the slider while it is inactive, which GameObject.Find
        // cannot.
        slider = GameObject.Find("UI/Park").transform.FindChild("Slider").gameObject;
        Progress = slider.GetComponent<Slider>();
        ProgressPerc = slider.transform.FindChild("Handle/Text").GetComponent<Text>();
        messageManager = GameObject.Find("InGame/MessageManager").GetComponent<Message>();
     
    }
    void OnTriggerStay(Collider c)
    {
        if (!success)
        if (c.tag == "TruckWithTrailer")
        {
            // Only counts when the truck collider's bounds contain the spot's centre; otherwise
            // the else branch hides the slider.
            if (c.bounds.Contains(transform.position))
            {
                // A joint connected to tow_ConnectionPoint means no trailer is attached, which
                // leads to the message in the else branch.
                if (truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint")
                {
                    if (c.transform)
                    {
                        if (!aktif)
                        {                                        
                            slider.SetActive(true);
                            aktif = true;
                        }
                        Vector3 vec = c.transform.position - (transform.position);
                        float val = vec.sqrMagnitude;
                        // This compares squared distance, so 1.5 is about 1.22 world units of real
                        // distance.
                        if (val <= 1.5f)
                        {
                            yuzde = 100;
                            Progress.value = 1;
                            ProgressPerc.text = "% 100";
                            if (!timeout)
                            {
                                timeout = true;
                                StartCoroutine("checkSuccess");
                            }
                        }
                        else
                        {
                            // Example: val 3.7 truncates to 3, giving yuzde 97 and a slider value
                            // of 0.97.
                            yuzde = 100 - (int)(val < 0 ? val-1 : val);
                            ProgressPerc.text = "% " + yuzde;
                            Progress.value = (float)yuzde / 100;
                        }
                    }
                }
            else
                {
                    messageManager.ShowMessage("Well, I can't see a trailer?", 4);
            }

                } else
            {
                if (aktif)
                {

                    slider.SetActive(false);
                    aktif = false;
                }
            }
        }
    }
    public IEnumerator checkSuccess()
    {
        // After the wait, Success reads yuzde as OnTriggerStay last set it.
        yield return new WaitForSeconds(2f);
        Success();

    }

    void Success()
    {
        
        // 98 or more passes; a lower score only resets timeout so the next full-score step
        // restarts the wait.
        if (yuzde >= 98)
        {
            success = true;
            if (aktif)
            {
                slider.SetActive(false);
               
            }
            // CurrentJob is a '|'-separated record whose index 3 holds the job value.
            string[] CurrentJob = PlayerPrefs.GetString("CurrentJob", string.Empty).Split('|');

            float value = float.Parse(CurrentJob[3]);
           
            float cargoDamage = 0;

            // 1 means an undamaged trailer. Example: value 1000 and health 0.6 give cargoDamage
            // 1000 / 2 * 0.4 = 200, so 800 is earned.
            float TrailerHealth = PlayerPrefs.GetFloat("TrailerDamage", 1f);
            if (TrailerHealth != 1)
                cargoDamage = value / 2 * (1 - TrailerHealth);
           
            float earned = (value - cargoDamage);
            // Success Achs
            if (PlayerPrefs.GetFloat("IsPlayConnected", 0) == 1)
            {
                // The no-damage achievement unlocks once, and the DamageAch flag stops later
                // unlock calls.
                if (TrailerHealth == 1 && PlayerPrefs.GetInt("DamageAch", 0) == 0)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("YOUR_NO_DAMAGE_ACHIEVEMENT_ID");
                    PlayerPrefs.SetInt("DamageAch", 1);
                }

                // The job count is saved, so these achievements stop counting after 10 and 50 jobs.
                int completedJobs = PlayerPrefs.GetInt("CompletedJobs", 0);
                completedJobs++;
                PlayerPrefs.SetInt("CompletedJobs", completedJobs);
                if (completedJobs <= 10)
                {
                    SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById("YOUR_10_JOBS_ACHIEVEMENT_ID", 1);
                }
                if (completedJobs <= 50)
                {
                    SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById("YOUR_50_JOBS_ACHIEVEMENT_ID", 1);
                }
            }

            GameObject.Find("UI/Park/Completed").gameObject.SetActive(true);
            GameObject.Find("UI/Controls").gameObject.SetActive(false);
            GameObject.Find("UI/Park/Completed/Window/Content/Text").GetComponent<Text>().text = "Job completed!\n You have earned $" + earned.ToString("N0") + (cargoDamage != 0 ? "\n$" + cargoDamage.ToString("N0") + " subtracted due to damage" : string.Empty);
            PlayerPrefs.SetString("CurrentJob", string.Empty);
            // Money defaults to 50000 when it was never saved.
            PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money", 50000f) + earned);
            truck.transform.FindChild("DashBoard").gameObject.SetActive(false);
            GameObject trailer = truck.transform.Find("TrailerConnect").GetComponent<TrailerConnect>().trailer;
            // Trailer health is reset for the next job before the trailer is removed.
            PlayerPrefs.SetFloat("TrailerDamage", 1f);
            if (truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint")
            Utils.DisConnectTrailer(truck, trailer);
            Destroy(trailer);

            foreach (GameObject tr in GameObject.FindGameObjectsWithTag("Trailer"))
            {
                // Shows the Canvas child of each trailer in the scene again.
                tr.transform.FindChild("Canvas").gameObject.SetActive(true);

            }
            // Hides each child of the current map's Nav object, when the map has one.
            if (GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap")).transform.FindChild("Nav"))
            foreach (Transform child in GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap")).transform.FindChild("Nav"))
            {
                child.gameObject.SetActive(false); 
            }
            
            // Any exception from showing an ad is swallowed, so the park spot is still removed and
            // the score submitted.
            try
            {
                int ads = PlayerPrefs.GetInt("ads", 1);
                if (ads == 1)
                {
                    Utils.ShowAd();
                }
            }
            catch
            { }

           
            // The park spot is the child "ParkSpot" of the current map.
            Destroy(GameObject.Find("Map" + PlayerPrefs.GetString("CurrentMap", string.Empty) + "/ParkSpot"));
            // The fractional part is dropped before scaling. Example: 1234.5 becomes 1234, then
            // 1234000000.
            long money = (long)PlayerPrefs.GetFloat("Money");
            money *= 1000000;
            // Money Leader Board
            if (PlayerPrefs.GetFloat("IsPlayConnected", 0) == 1)
            {
                SA_Singleton<GooglePlayManager>.instance.SubmitScoreById("YOUR_MONEY_LEADERBOARD_ID", money);
            }
            
        }
        else
        {
            // Lets OnTriggerStay start a new two-second check the next time the score reaches 100.
            timeout = false;
        }
       
    }
}
