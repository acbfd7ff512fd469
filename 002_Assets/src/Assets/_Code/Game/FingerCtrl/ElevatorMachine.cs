/*
 * Moves this object up and down along its local Y, between m_fMinDistance and MAX_DISTANCE, once
 * Play starts a cycle. Play is started by the M key or by OnItemEnter. While rounds remain, Update
 * calls MoveUpAndDown each frame. Each limit reached uses one round and flips the direction, so
 * one Play gives one leg up and one leg back down. Reset stops the cycle and puts the object back
 * at the bottom.
 */
using UnityEngine;

public class ElevatorMachine : MonoBehaviour
{
    private const float MAX_DISTANCE = 1.6f;
    /// <summary>
    /// Each limit reached uses one round, so 2 is one trip up plus one trip back down.
    /// </summary>
    private const int MAX_ROUND = 2;
    public bool m_bIsMoving = true;
    public bool m_bMoveDown = false;
    private float m_fTestTime = 0;
    private float m_fMinDistance = 0;
    private float m_fSpeed = 0.3f;
    public Vector2 Oldpos=new Vector2();

    

    private int m_nMoveRound = 0;
	// Use this for initialization
	void Start () {
        Oldpos = this.GetComponent<Rigidbody2D>().transform.localPosition;
		
	}
	
	// Update is called once per frame
	void Update () {
        
        if (m_nMoveRound>0)
        {
            m_bIsMoving = MoveUpAndDown(m_bMoveDown);
            // A false result means a limit was just reached, so the flag is set back to true and
            // the direction is reversed for the next frame.
            if (!m_bIsMoving)
            {
                m_bIsMoving = true;
                m_bMoveDown =!m_bMoveDown;
            }


        }
        if(Input.GetKeyDown(KeyCode.M))
        {
            Play();
        }

	}

    /// <summary>
    /// Moves m_fSpeed units per second and returns false on the frame a limit is reached. At 0.3, a
    /// full leg from 0 to 1.6 takes about 5.3 seconds.
    /// </summary>
    private bool MoveUpAndDown(bool bDown)            
    {
        Rigidbody2D clsRigidbody2D = GetComponent<Rigidbody2D>();
        if (bDown)
        {

            m_fTestTime += Time.deltaTime;
            clsRigidbody2D.transform.Translate(-Vector3.up * Time.deltaTime * m_fSpeed);
            if (clsRigidbody2D.transform.localPosition.y <= m_fMinDistance)
            {
                // Snaps to the exact limit in the Oldpos.x column, which removes the overshoot of
                // the last step.
                clsRigidbody2D.transform.localPosition = new Vector3(Oldpos.x, m_fMinDistance, 0);
                this.m_bIsMoving = false;
                this.m_nMoveRound--;
            }

        }
        else
        {
            m_fTestTime += Time.deltaTime;
            clsRigidbody2D.transform.Translate(Vector3.up * Time.deltaTime * m_fSpeed);
            if (clsRigidbody2D.transform.localPosition.y >= MAX_DISTANCE)
            {
                clsRigidbody2D.transform.localPosition = new Vector3(Oldpos.x, MAX_DISTANCE, 0);
                this.m_bIsMoving = false;
                this.m_fTestTime = 0;
                this.m_nMoveRound--;
            }
        }
       
        return this.m_bIsMoving;
    }
    public void Play()
    {
        // Ignored while a cycle is running, so extra triggers do not lengthen it.
        if (m_nMoveRound > 0)
            return;
        m_nMoveRound = MAX_ROUND;
    }
    public bool IsPlay()
    {
        if (m_nMoveRound > 0)
            return true;
        return false;
    }
    private void OnItemEnter(Collider2D collision)
    {
         // Triggers unless the collider belongs to this object's parent.
         if(collision.transform !=this.transform.parent)
            Play();
    }
    public void Reset()
    {
        Rigidbody2D clsRigidbody2D = GetComponent<Rigidbody2D>();
        this.m_nMoveRound = 0;
        this.m_bMoveDown = false;
        clsRigidbody2D.transform.localPosition = new Vector3(Oldpos.x, m_fMinDistance, 0); 
    }

}
