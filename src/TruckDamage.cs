/*
 * Lowers a health slider when this truck or trailer hits anything outside the Road layer, and
 * saves the value to PlayerPrefs as TruckDamage or TrailerDamage. The slider is looked up only in
 * the Level scene, so collisions in other scenes change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckDamage : MonoBehaviour {
    Slider damage;
    public bool isTrailer;
    bool isRescueShowing;
    int layer;

    void Start()
    {
        layer = LayerMask.NameToLayer("Road");
        if (Application.loadedLevelName == "Level")
        {
            if (!isTrailer)
            {
                damage = GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<Slider>();
            }
            else
            {
                damage = GameObject.Find("UI/Header/GasAndDamage/TrailerHealth").GetComponent<Slider>();
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != layer)
        {
            if (damage == null)
                return;
            // Each hit removes relative speed divided by 300. Example: health 0.5 hit at speed 30
            // drops to 0.4; results at or below 0.06 snap to 0.
            float value = damage.value - (collision.relativeVelocity.magnitude / 300);
            if (value > 0.06)
            {
                damage.value = value;
            }
            else
            {
                damage.value = 0;
            }
            if (!isTrailer)
            {
                PlayerPrefs.SetFloat("TruckDamage", damage.value);
                // isRescueShowing makes the rescue call run only once for each component.
                if (damage.value == 0 && !isRescueShowing)
                {
                    isRescueShowing = true;
                    Utils.ResqueFor("damage");
                }
            }

            else
            {
                PlayerPrefs.SetFloat("TrailerDamage", damage.value);
            }
        }
    }
}
