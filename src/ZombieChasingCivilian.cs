/*
 * Drives a zombie that first hunts the object tagged Civilian and, once none is found, switches to
 * the player. FollowCivilian runs every second: while a civilian exists, it refreshes the agent's
 * destination and facing, and when the lookup returns null it sets isCivilianDied, cancels itself
 * and starts FollowPlayer on the same one-second cycle. Update routes each frame to
 * ChasingCivilian or ChasingPlayer according to that flag. The player comes from the ButtonClicks
 * component on LevelHandler, and player damage and mission failure go through PlayerHealth and
 * ScoreScript.
 */
using UnityEngine;

public class ZombieChasingCivilian : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;
    public float startingAnimationSpeed = 1;
    public float agentSpeed = 1;
    public float alertDistance = 20;
    private bool isGameStart;
    public string[] idleAnimationName;
    public string runAnimationName;
    public string attackAnimationName;
    public string eatingAnimationName;
    public float miniMumattackDistance;
    private GameObject lvlHandler;
    private GameObject civilian;
    private GameObject myPlayer;
    private PlayerHealth playerHealthObj;
    private float healthDecreaseRatioTime;
    private int selectedIdleAnimationNum;
    private ScoreScript scoreObj;
    private bool isCivilianDied;
    private float civilianChasingspeed = 2;
    
    void Start()
    {
        isCivilianDied = false;
        healthDecreaseRatioTime = 1;
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        isGameStart = false;
        Invoke("GameStarter", 2);
        InvokeRepeating("FollowCivilian", 1, 1);

        GetComponent<Animation>()[runAnimationName].speed = startingAnimationSpeed;
        lvlHandler = GameObject.Find("LevelHandler");
        scoreObj = lvlHandler.GetComponent<ScoreScript>();
        // Uses the player reference held by ButtonClicks, so both scripts act on the same object.
        myPlayer = lvlHandler.GetComponent<ButtonClicks>().player;

        playerHealthObj = myPlayer.GetComponent<PlayerHealth>();
        agent.transform.LookAt(myPlayer.transform.position);
        // The first destination is the player until FollowCivilian runs after 1 s and redirects
        // the agent to a civilian, if one exists.
        agent.destination = myPlayer.transform.position;
    }

    void Update()
    {
        if (!isCivilianDied)
        {
            ChasingCivilian();
        }
        else
        {
            ChasingPlayer();
        }
    }


    private void GameStarter()

    {
        isGameStart = true;
    }

    private void FollowPlayer()
    {
        agent.destination = myPlayer.transform.position;
    }

    private void FollowCivilian()
    {
        // The tag is searched every second, so the switch to the player happens within a second of
        // the last civilian disappearing.
        civilian = GameObject.FindGameObjectWithTag("Civilian");
        if (civilian != null)
        {
            agent.destination = civilian.transform.position;
            agent.transform.LookAt(civilian.transform.position);
        }
        else
        {
            isCivilianDied = true;
            CancelInvoke("FollowCivilian");
            InvokeRepeating("FollowPlayer", 1, 1);
        }
    }

    private void ChasingPlayer()
    {
        float distance = Vector3.Distance(transform.position, myPlayer.transform.position);
        if (distance <= alertDistance)
        {
            if (isGameStart)
            {
                if (agent.remainingDistance <= miniMumattackDistance && transform.tag == "Enemy")
                {
                    if (playerHealthObj.healthValue > 0)
                    {
                        GetComponent<Animation>().CrossFade(attackAnimationName);
                        agent.Stop(true);
                        agent.speed = 0;
                        healthDecreaseRatioTime -= Time.deltaTime;
                        // The counter drains by frame time, so DecreasePlayerHealth(0.1f) is
                        // called once per second of attacking, e.g. after about sixty frames at 60
                        // fps.
                        if (healthDecreaseRatioTime <= 0)
                        {
                            playerHealthObj.DecreasePlayerHealth(0.1f);
							healthDecreaseRatioTime = 1;
                        }
                    }
                    else
                    {
                        // With health at zero or below, the mission is flagged failed every frame,
                        // and the same countdown now plays the eating animation once a second
                        // instead of dealing damage.
                        scoreObj.isMissionFailed = true;
                        healthDecreaseRatioTime -= Time.deltaTime;
                        if (healthDecreaseRatioTime <= 0)
                        {
                            GetComponent<Animation>().CrossFade(eatingAnimationName);
                            healthDecreaseRatioTime = 1;
                        }
                    }
                }
                else if (agent.remainingDistance > miniMumattackDistance && transform.tag == "Enemy")
                {
                    agent.Resume();agent.speed = agentSpeed;
                    GetComponent<Animation>().CrossFade(runAnimationName);
                }
				if (transform.tag != "Enemy")
				{
					agent.speed = 0;	agent.Stop();
				}
            }
        }
        else if (distance > alertDistance && transform.tag == "Enemy")
        {
            // Outside alertDistance the zombie keeps running toward the player at agentSpeed.
            agent.Resume();agent.speed = agentSpeed;
            GetComponent<Animation>().CrossFade(runAnimationName);
        }
    }

    private void ChasingCivilian()
    {
        // The root's tag decides whether the zombie chases at all, while an attack also needs this
        // object's own tag to be Enemy; otherwise the agent is stopped.
        if (transform.root.tag == "Enemy")
        {
            if (civilian != null)
            {
                float distance = Vector3.Distance(transform.position, civilian.transform.position);
                // An attack needs both the straight-line distance and the remaining path to be
                // within 2 units, and Damage is then called every such frame, not on a timer.
                if (distance <= 2f && agent.remainingDistance <= 2f)
                {
                    if (civilian.GetComponent<CitizenBehavior>().healthVal () > 0f && transform.tag == "Enemy")
                    {
						agent.Stop(true);agent.speed = 0;
						GetComponent<Animation>().CrossFade(attackAnimationName);
                        civilian.GetComponent<CitizenBehavior>().Damage();
                    }
                }
                else if (distance > 5f && agent.remainingDistance > 3f)
                {
                    // The chase speed grows by 0.2 per second, e.g. from 2 to 3 after five seconds
                    // of pursuit, and nothing here lowers it. When neither branch applies, the
                    // last speed and animation carry over.
                    civilianChasingspeed = civilianChasingspeed + 0.2f * Time.deltaTime;
                    GetComponent<Animation>().CrossFade(runAnimationName);
                    agent.Resume(); agent.speed =civilianChasingspeed;
                }
            }
        }
        else
        {
            agent.Stop(true);agent.speed = 0;
        }
    }

}
