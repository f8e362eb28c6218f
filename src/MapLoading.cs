/*
 * Waits a tenth of a second in a coroutine, then calls Utils.LoadMap with the destination and
 * origin map names.
 */
using UnityEngine;
using System.Collections;
using System;

public class MapLoading : MonoBehaviour
{
    public void ShowLoading(string To, string From)
    {
        // The coroutine yields at once, so this call returns before the map load begins.
        StartCoroutine(_ShowLoading(To, From));
    }
    public IEnumerator _ShowLoading(string To, string From)
    {
        yield return new WaitForSeconds(0.1f);
        try
        {
            Utils.LoadMap(To, From, false);
        }
        catch (Exception)
        { 
        }
    }
}
