/*
 * Moves a monster between MonsterPoint nodes on a random timer scaled by the night's speed
 * multiplier, jumping each time to a random neighbour. While it stands on a point marked
 * isPlayerRoom and the player's mask is off, a detection timer counts down; at zero, the Lose
 * scene loads with this monster's hint. Hard monsters are disabled at Start when the night turns
 * them off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterAI : MonoBehaviour
{
    private GameManager manager;
    private float moveTimer;
    private float playerDetectionTimer;
    
    public Vector2 moveTime = new Vector2(2f, 4f); 
    public float playerDetectionTime = 5f;
    public bool hardMonster;
    public string loseHint = "";

    [Header("Точки перемещения")]
    public MonsterPoint startPoint;

    private MonsterPoint curPoint;
    
    private void Start()
    {
        manager = FindObjectOfType<GameManager>();

        // The first move is delayed longer: with moveTime 2 to 4, the wait is 5 to 16 seconds at
        // speed 1.
        moveTimer = Random.Range(moveTime.x, moveTime.y) * Random.Range(2.5f, 4f);
        
        curPoint = startPoint;
        transform.position = curPoint.transform.position;
        transform.rotation = curPoint.transform.rotation;
        
        if (hardMonster && !manager.enable_hard_monsters)
            gameObject.SetActive(false);
    }

    private void Update()
    {
        moveTimer -= Time.deltaTime * manager.monster_SpeedMultip;

        if (moveTimer <=0f)
            Move();
        
        if (curPoint.isPlayerRoom && !manager.pc.maskEnabled)
        {
            playerDetectionTimer -= Time.deltaTime * manager.monster_PlayerDetectionTimeMultip;
            
            if (playerDetectionTimer <= 0f)
            {
                Globals.loseId = 0;
                Globals.loseHint = loseHint;
                SceneManager.LoadScene("Lose");
            }
        }
        
        // Pressing X forces an immediate move.
        if (Input.GetKeyDown(KeyCode.X))
            Move();
    }

    private void Move()
    {
        moveTimer = Random.Range(moveTime.x, moveTime.y);
        // Each move refills detection, so the player gets the full playerDetectionTime again at
        // every new point.
        playerDetectionTimer = playerDetectionTime;

        curPoint = curPoint.nextPoints[Random.Range(0, curPoint.nextPoints.Length)].GetComponent<MonsterPoint>();
        transform.position = curPoint.transform.position;
        transform.rotation = curPoint.transform.rotation;
        
        // A short roll in the player room is raised to 1.6 times the detection time, for example 8
        // seconds for 5. At equal multipliers this keeps the monster there long enough for the
        // countdown to finish.
        if (curPoint.isPlayerRoom && moveTimer < playerDetectionTime)
            moveTimer = playerDetectionTime * 1.6f;
    }
}
