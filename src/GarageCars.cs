/*
 * Marks a garage car as locked or unlocked and switches the Light found on this object or its
 * children at Start to match.
 */
using UnityEngine;

public class GarageCars : MonoBehaviour {

    public Transform target;
    public Transform cameraPos;

    private Light carSpotlight;

    public bool isUnlocked;

    void Start() {
        carSpotlight = GetComponentInChildren<Light>();
    }

    public void LockCar() {
        isUnlocked = false;
        carSpotlight.enabled = false;
    }

    public void UnlockCar() {
        isUnlocked = true;
        carSpotlight.enabled = true;
    }
}
