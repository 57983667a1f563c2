using UnityEngine;

public class MonsterScript : MonoBehaviour
{
    [SerializeField]
    private float directionChangeTime = 3.0f; //how long it will take for the monster to change direction
    [SerializeField]
    private float directionChangeTimeMin = 2.0f; //how long it will take for the monster to change direction
    [SerializeField]
    private float directionChangeTimeMax = 6.0f; //how long it will take for the monster to change direction
    [SerializeField]
    private float monsterSpeed = 1.0f; //the speed at which the monster will move

    private float latestDirectionChangeTime; //will save the time we used last time we changed direction
    private Vector2 movementDirection; //the direction the monster will be moving 
    private Vector2 movementPerSecond; //will save the total movement of the monster for each second

    void Start()
    {
        directionChangeTime = Random.Range(directionChangeTimeMin, directionChangeTimeMax);
        // Zero means the first check compares against the scene start, not this monster's spawn
        // time.
        latestDirectionChangeTime = 0f;
        calcuateNewMovementVector(); //set a random direction at start
    }

    void calcuateNewMovementVector()
    {
        //create a random direction vector with the speed of the monster
        movementDirection = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)).normalized;
        movementPerSecond = movementDirection * monsterSpeed;
    }

    void Update()
    {
        //move the monster
        if (Time.time - latestDirectionChangeTime > directionChangeTime)
        {
            latestDirectionChangeTime = Time.time;
            calcuateNewMovementVector();
            directionChangeTime = Random.Range(directionChangeTimeMin, directionChangeTimeMax);
        }

        // Moves by transform, not by physics, so walls do not stop monsters.
        transform.position = new Vector2(transform.position.x + movementPerSecond.x * Time.deltaTime,
                                        transform.position.y + movementPerSecond.y * Time.deltaTime);
    }
}
