/*
 * A coroutine reads GameControl.control.storePageItemToDisplay and, when positive, passes it to
 * hss.moveToNextObject. This work runs before the first yield, so it happens within Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreMenuControl : MonoBehaviour {

    public HorizontalScrollSnap hss;



    void Start() {
        StartCoroutine(MoveAfterStart());
    }

    public IEnumerator MoveAfterStart() {
        
        int moveToPage = (int)GameControl.control.storePageItemToDisplay;
        if (moveToPage > 0) {
            hss.moveToNextObject(moveToPage);
        }

        yield return null;
    }
}
