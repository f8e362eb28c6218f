/*
 * When an object named ParkCollider enters this trigger, shows the loading screen, hides the
 * dashboard, saves the truck's pose and this map's name to PlayerPrefs, and passes To and From to
 * MapLoading.
 */
using UnityEngine;

public class LoadMap : MonoBehaviour
{
    public string From;
    public string To;

    void OnTriggerEnter(Collider hit)
    {
        if (hit.name == "ParkCollider")
        {
            GameObject.Find("UI").transform.FindChild("LoadingMap").gameObject.SetActive(true);
            // Pass last position
            GameObject truck = GameObject.FindWithTag("Truck");
            truck.transform.FindChild("DashBoard").gameObject.SetActive(false);
            // Saved as six colon-separated values: position x, y, z followed by Euler angles x, y,
            // z.
            PlayerPrefs.SetString("LastPosition", truck.transform.position.x + ":" + truck.transform.position.y + ":" + truck.transform.position.z +
                                                    ":" + truck.transform.rotation.eulerAngles.x + ":" + truck.transform.rotation.eulerAngles.y + ":" + truck.transform.rotation.eulerAngles.z);
            PlayerPrefs.SetString("PreviousMap", From);
            GameObject.Find("Functions/MapLoading").GetComponent<MapLoading>().ShowLoading(To, From);
        }
    }
}
