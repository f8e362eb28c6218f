/*
 * When an object named TrailerConnect stays in this trigger, waits two seconds and then opens
 * either a fuel-purchase or a truck-repair prompt, chosen by isGasStation. The price comes from
 * the truck's FuelTank or from the UI health slider. The on-screen controls and the dashboard are
 * hidden while the prompt is up. The timeout flag stops the prompt from reopening until the
 * collider leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GasStation : MonoBehaviour
{
    bool timeout;
    public bool isGasStation = true;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerStay(Collider c)
    {
        // OnTriggerStay runs every physics step, so without the flag the coroutine would be
        // started again on each step.
        if (c.name == "TrailerConnect" && !timeout)
        {
            timeout = true;
            StartCoroutine("showMenu");
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.name == "TrailerConnect" && timeout)
        {
            timeout = false;
        }
    }
    public IEnumerator showMenu()
    {
        yield return new WaitForSeconds(2);
        if (isGasStation)
        {
            GameObject.Find("UI").transform.FindChild("BuyGas").gameObject.SetActive(true);
            FuelTank ft = GameObject.FindWithTag("Truck").transform.FindChild("FuelTank").GetComponent<FuelTank>();
            // Price scales with the empty fraction of the tank: a capacity of 100 holding 25 gives
            // (75/100)*1000 = 750, and the int cast truncates.
            int cost = (int)(((ft.tankCapacity - ft.currentFuel) / ft.tankCapacity) * 1000);
            GameObject.Find("UI/BuyGas/Window/Content/Text").GetComponent<Text>().text = "Dou you want to fill gas tank?\n It will cost $" + cost;
        }else{
            GameObject.Find("UI").transform.FindChild("RepairTruck").gameObject.SetActive(true);
            Slider damageSlider = GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<Slider>();
            // A health slider at 0.6 gives (1-0.6)*1000 = 400.
            int cost = (int)((1 - damageSlider.value) * 1000);
            GameObject.Find("UI/RepairTruck/Window/Content/Text").GetComponent<Text>().text = "Dou you want to repair truck?\n It will cost $" + cost;
        }
        GameObject.Find("UI/Controls").gameObject.SetActive(false);
        GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(false);
    }

}
