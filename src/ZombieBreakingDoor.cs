/*
 * Drives a zombie's NavMeshAgent toward the object tagged lock and makes it hit that object's
 * DoorScript. Start picks a random idle animation, aims the agent, and schedules GameStarter after
 * 2 s and FollowTarget every second to refresh the destination. Each frame, Update decides by
 * distance: beyond alertDistance the zombie stops and idles, and within it, once started, the
 * zombie walks until remainingDistance reaches miniMumattackDistance and then attacks. Damage goes
 * through DoorDamage, and once door health is gone, ScoreScript's isMissionFailed is set.
 */
using UnityEngine;

public class ZombieBreakingDoor : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;
    public float startingAnimationSpeed = 1;
    public float agentSpeed = 1;
    public float alertDistance = 20;
    private bool isGameStart;
    public string[] idleAnimationName;
    public string walkAnimationName;
    public string attackAnimationName;
    public string eatingAnimationName;
    public float miniMumattackDistance;
    private GameObject lvlHandler;
    private GameObject target;
    private DoorScript targetHealthObj;
    private float healthDecreaseRatioTime;
    private int selectedIdleAnimationNum;

    private ScoreScript scoreObj;

    void Start()
    {
        // The integer Random.Range excludes its upper bound, so the index lies within
        // idleAnimationName.
        selectedIdleAnimationNum = Random.Range(0, idleAnimationName.Length);
        healthDecreaseRatioTime = 1;
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        isGameStart = false;
        Invoke("GameStarter", 2);
        InvokeRepeating("FollowTarget", 1, 1);
        GetComponent<Animation>()[walkAnimationName].speed = startingAnimationSpeed;
        lvlHandler = GameObject.Find("LevelHandler");
        scoreObj = lvlHandler.GetComponent<ScoreScript>();
		target = GameObject.FindGameObjectWithTag("lock");
		targetHealthObj = target.GetComponent<DoorScript>();
		agent.transform.LookAt(target.transform.position);
        agent.destination = target.transform.position;
    }

    void Update()
    {
		float distanceToLock = Vector3.Distance(transform.position,target.transform.position) ;
		if (distanceToLock <= alertDistance)
        {
            if (isGameStart)
            {
				if (agent.remainingDistance <= miniMumattackDistance && transform.tag == "Enemy")
				{
					if(targetHealthObj.doorHealth>0)
					{
						GetComponent<Animation>().CrossFade(attackAnimationName);
						
						agent.Stop(true); agent.speed = 0;
						
						// The counter drains by frame time, so each second of attacking deals 10
						// damage; a door at 100 health lasts about ten seconds.
						healthDecreaseRatioTime -= Time.deltaTime;
						if (healthDecreaseRatioTime <= 0)
						{
							targetHealthObj.DoorDamage(10);
							healthDecreaseRatioTime = 1;
						}
					}
					else
					{
						scoreObj.isMissionFailed = true;
					}
				}
				else if (agent.remainingDistance > miniMumattackDistance && transform.tag == "Enemy")
                {
					agent.Resume();agent.speed = agentSpeed;
					GetComponent<Animation>().CrossFade(walkAnimationName);
                }
				
				// Once the tag is no longer Enemy, the agent is halted whatever the distance.
				if (transform.tag != "Enemy")
				{
					agent.speed =0;
					agent.Stop();
				}
            }
        }
		else if (distanceToLock > alertDistance && transform.tag == "Enemy")
		{
			agent.Stop(true); agent.speed = 0;
			GetComponent<Animation>().CrossFade(idleAnimationName[selectedIdleAnimationNum]);
		}
    }

    private void GameStarter()
    {
        isGameStart = true;
    }

    private void FollowTarget()
    {
        agent.destination = target.transform.position;
    }
}
