/*
 * Holds one delivery job's id, pay, origin, destination, park spot, current flag and trailer type;
 * Utils copies these onto trailers.
 */
using UnityEngine;

public class Job : MonoBehaviour {

    public int JobID;
    public int JobValue;
    public string To;
    public string From;
    public string ParkSpot;
    public bool IsCurrent;

    public Trailers Trailer;

    public enum Trailers
    {
        CarTransporter,
        CementCistern,
        Container,
        Gooseneck,
        Hauler,
        Loader,
        OpenTop,
        Overweight,
        Tanker,
        Timber,
        Tipper
    }
}
