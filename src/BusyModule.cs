/*
 * Grows the procedural road from one attach point, using the ProceduralMapBehavior singleton's
 * prefabs, counters and piece list. Shortly after it spawns, the module draws a random piece,
 * places it here as a child, records it in blocksList and removes its own script. A trigger
 * contact marks the point busy, so nothing is placed there. Once currentBlocks passes blocks, a
 * new module destroys its whole object, and Chooser places nothing. Each Chooser call stops the
 * map's coroutines and then restarts Checker. The map's clean-up therefore runs two seconds after
 * the latest choice.
 */
using UnityEngine;

public class BusyModule : MonoBehaviour
{
    public bool isBusy;
    int curvedCounter;
    int impasseCounter;
    int straightCounter;
    int triviumCounter;

    void Start()
    {
        // The singleton must already exist, so ProceduralMapBehavior.Awake has to run before any
        // module starts. The 0.3 s delay gives a trigger overlap time to mark this point busy
        // first.
        if(ProceduralMapBehavior.mapSingleton.currentBlocks <= ProceduralMapBehavior.mapSingleton.blocks)
        {
            Invoke("Chooser", 0.3f);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void FixedUpdate()
    {
        // Pressing Space calls Chooser at once, as well as the timed call.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Chooser();
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // Any collider counts, not only road pieces. The script is removed 0.1 s later, before the
        // 0.3 s Chooser call is due.
        isBusy = true;
        Invoke("destroyMe", 0.1f);
    }
    public void destroyMe() //distrugge lo script per dare spazio al nuovo arrivato
    {
        Destroy(this);
    }

    public void Chooser ()      //arriva sempre al fondo della diramazione
    {
        // This cancels the pending Checker, so only one clean-up check is ever waiting. It fires
        // two seconds after the most recent placement.
        ProceduralMapBehavior.mapSingleton.StopAllCoroutines();

        if(!isBusy)
        {
            float chooseBlock = Random.value;

            // Random.value splits into four bands. Below 0.45 gives a curve, 0.45 to 0.6 a
            // straight, 0.6 to 0.9 a three-way piece, and the rest a dead end. For example, 0.72
            // picks the three-way piece.
            if (chooseBlock < 0.45f)
            {
                //CurvedRoad
                if (ProceduralMapBehavior.mapSingleton.currentBlocks <= ProceduralMapBehavior.mapSingleton.blocks)
                {
                    var curved = Instantiate(ProceduralMapBehavior.mapSingleton.CurvedRoad, transform.position, transform.rotation, gameObject.transform);
                    var coin = Random.value;
                    ProceduralMapBehavior.mapSingleton.blocksList.Add(curved);
                    // Curves drawn between 0.3 and 0.45 are turned -90° about Y, so about a third
                    // of curves bend the other way. For example, 0.4 turns and 0.2 does not.
                    if (chooseBlock > 0.3f)
                    {
                        curved.transform.localEulerAngles = Vector3.up * -90;
                    }
                    ProceduralMapBehavior.mapSingleton.currentBlocks ++;
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                    // Only this script is removed. The GameObject stays, because the new piece is
                    // parented under it.
                    Destroy(this);
                }
                else
                {
                    Destroy(this);
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                }
            }
            else if (chooseBlock < 0.6f)
            {
                //Straight
                if (ProceduralMapBehavior.mapSingleton.currentBlocks <= ProceduralMapBehavior.mapSingleton.blocks)
                {
                    var straight = Instantiate(ProceduralMapBehavior.mapSingleton.straightRoad, transform.position, transform.rotation, gameObject.transform);
                    // This branch adds the piece to blocksList but does not raise currentBlocks,
                    // unlike the curve, three-way and dead-end branches.
                    ProceduralMapBehavior.mapSingleton.blocksList.Add(straight);
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                    Destroy(this);
                }
                else
                {
                    Destroy(this);
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                }
            }
            else if (chooseBlock < 0.9f)
            {
                //Trivium

                if (ProceduralMapBehavior.mapSingleton.currentBlocks <= ProceduralMapBehavior.mapSingleton.blocks)
                {
                    var Trivium = Instantiate(ProceduralMapBehavior.mapSingleton.Trivium, transform.position, transform.rotation, gameObject.transform);
                    ProceduralMapBehavior.mapSingleton.blocksList.Add(Trivium);
                    ProceduralMapBehavior.mapSingleton.currentBlocks ++;
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");


                    Destroy(this);
                }
                else
                {
                    Destroy(this);
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                }

            }
            else
            {
                // Impasse

                if (ProceduralMapBehavior.mapSingleton.currentBlocks <= ProceduralMapBehavior.mapSingleton.blocks)
                {
                    var impasse = Instantiate(ProceduralMapBehavior.mapSingleton.impasse, transform.position, transform.rotation, gameObject.transform);
                    ProceduralMapBehavior.mapSingleton.blocksList.Add(impasse);
                    ProceduralMapBehavior.mapSingleton.currentBlocks ++;
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");


                    Destroy(this);
                }
                else
                {
                    ProceduralMapBehavior.mapSingleton.StartCoroutine("Checker");
                    Destroy(this);
                }
            }
        }
        else
        {
            // A busy slot spawns nothing; destroyMe removes its script.
        }
    }

    void Modulator()
    {
        // The int overload excludes the upper bound, so lottery is 1 to 4.
        int lottery = Random.Range(1,5);
        
        switch (lottery)
        {
            case 1:
                curvedCounter++;
                // The counter is raised first, so a curve is placed only on the first curve draw.
                // Later curve draws place nothing and keep the script.
                if (curvedCounter < 2)
                {
                    var curved = Instantiate(ProceduralMapBehavior.mapSingleton.CurvedRoad, transform.position, transform.rotation, gameObject.transform);
                    var coin = Random.value;

                    // A coin flip rotates the curve -90° half the time.
                    if (coin > 0.5f)
                    {
                        curved.transform.localEulerAngles = Vector3.up * -90;
                    }

                    Destroy(this);
                }
                break;


            case 2:
                impasseCounter++;
                // Dead ends are placed on the first two dead-end draws. This case never removes
                // the script, so further draws can still happen.
                if (impasseCounter < 3)

                {                   
                    Instantiate(ProceduralMapBehavior.mapSingleton.impasse, transform.position, transform.rotation, gameObject.transform);
                }
                break;


            case 3:
                straightCounter ++;
                if (straightCounter < 0)
                {
                    Instantiate(ProceduralMapBehavior.mapSingleton.straightRoad, transform.position, transform.rotation, gameObject.transform);
                    Destroy(this);
                }
                break;

            case 4:
                triviumCounter++;

                // The three-way piece is placed only on the first such draw, after which the
                // script is removed.
                if(triviumCounter <2)
                {
                    Instantiate(ProceduralMapBehavior.mapSingleton.Trivium, transform.position, transform.rotation, gameObject.transform);
                    Destroy(this);
                }
                break;


            default:
                Debug.Log("sono qui");
                break;
        }
    }

}
