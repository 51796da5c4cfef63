using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class ChallengeController : MonoBehaviour
{
 
    public GameObject challengeDialog;
    public CameraZoom cameraZoom;
    public BallChallenge ballChalenge;
    public ChallengeCourt challengeCourt;
 
    public Vector3 m_challengePoint = new Vector3(9, 18, 0);
    public Vector3 m_ballMoveVector = new Vector3(1, 1, 1);
    public float m_ballSpin = 1;
    public float m_ballRollbackTime = 0.5f;
    public float m_ballAnimationDuration = 5;
 
    public float m_initialDelay = 0.6f; //delay between camera zoom-in and ball initialisation
    public float m_ballDelay = 0.5f; // delay between ball initiatisation and ball movement
    public float m_secondZoomDelay = 4f; // delay between ball movement and camera's second zoom
    public float m_text2Delay = 0.3f; // delay between end of second zoom and text2 appearing alongside OK button
    public float m_ballSlowDownFactor = 2f; //overall ball speed slowing factor
 
    private bool m_firstZoomFinished;
    private bool m_secondZoomFinished;
    public string text1 = "Italy is challenging the ball";
    public string text2 = "Good ball";

    public GameObject textBox1, textBox2;
    public Button buttonOk;

    public Material[] plasticMaterials, woodMaterials, concreteMaterials,grassMaterials,redMaterials;	
    public void Start()
    {
        // Each material array needs at least two entries: index 1 goes to the court front, index 0
        // to the back; any unknown court type falls back to wood.
        string courtType = Settings.getCourtType();
        //sets material depending on the type of court
        if (courtType == "Plastic")
        {
            challengeCourt.ChangeMaterials(plasticMaterials[0], plasticMaterials[1]);
        }
        else if (courtType == "Concrete")
        {
            challengeCourt.ChangeMaterials(concreteMaterials[0], concreteMaterials[1]);
        }
        else if (courtType == "Red")
        {
            challengeCourt.ChangeMaterials(redMaterials[0], redMaterials[1]);
        }
        else if(courtType=="Grass")
        {
            challengeCourt.ChangeMaterials(grassMaterials[0], grassMaterials[1]);
        }
        else { challengeCourt.ChangeMaterials(woodMaterials[0], woodMaterials[1]); }


    }

/*initlaises text and calls sub functions
*/ 
    public void StartChallenge()
    {

        Reset();

        textBox1.GetComponent<Text>().text = text1;
        textBox2.GetComponent<Text>().text = text2;
        textBox2.SetActive(false);

        // The camera and the ball take the same challenge point, so the zoom target and the
        // landing marker match.
        cameraZoom.m_challengePoint = m_challengePoint;
        ballChalenge.m_challengePoint = m_challengePoint;
        ballChalenge.m_ballMoveVector = m_ballMoveVector;
        ballChalenge.m_spin = m_ballSpin;
        ballChalenge.m_rollbackTime = m_ballRollbackTime;
        ballChalenge.m_animationDuration = m_ballAnimationDuration;
        ballChalenge.m_slowDownFactor = m_ballSlowDownFactor;

        challengeDialog.SetActive(true);

        StartCoroutine(Challenge());


    }


    public bool IsActive()
    {
        return challengeDialog.activeSelf;
    }

    public void Reset()
    {
        cameraZoom.Reset();
        ballChalenge.Reset();
        buttonOk.interactable = false;
    }

    // this subroutine handles the wait time of the two zooms while also handling the ball movement

    private IEnumerator Challenge()
    {
        yield return new WaitForSeconds(m_initialDelay);
        yield return StartCoroutine(cameraZoom.FirstZoom());
        yield return StartCoroutine(ballChalenge.InitBall());
        yield return new WaitForSeconds(m_ballDelay);
        // Started without yield so the ball keeps flying while the second zoom delay counts down.
        StartCoroutine(ballChalenge.Move());
        yield return new WaitForSeconds(m_secondZoomDelay);
        yield return StartCoroutine(cameraZoom.SecondZoom());
        yield return new WaitForSeconds(m_text2Delay);
        textBox2.SetActive(true);
        // The OK button stays disabled from Reset until the verdict text is shown.
        buttonOk.interactable = true;
        yield return null;
    }

    //closes pop-up
    public void Close()
    {
        challengeDialog.SetActive(false);
    }
}
