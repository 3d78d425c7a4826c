using UnityEngine;

/// <summary>
/// Spawns fruit ahead of the camera, at most one per frame, until minPosX passes maxPosX.
/// totalScore adds up the value of every fruit spawned in the level.
/// </summary>
public class food_spawner : MonoBehaviour
{
    public static float totalScore;       //The total score on the level
    LevelSettings levelSettings;
    GameObject carrot, strawberry;
    Camera camera;
    float minPosY = 1.823922F, maxPosY = 2, minPosX = -0.1955026F, maxPosX = 400.4999F;
    float cameraOffset = 5.0f;

    void Start()
    {
        totalScore = 0;
        levelSettings = GameObject.Find ("LevelSettings").GetComponent<LevelSettings> ();
        camera = Camera.main;
    }

    void Update()
    {
        if (rabbit_controller.isDead || rabbit_controller.win) {
            return;
        }
        // minPosX only ever grows, so once it passes maxPosX nothing more is spawned in this
        // scene.
        if (minPosX > maxPosX)    //If minimum position X is greater than maximum position X i.e end of level.
            return;               //Then stop spawning and return.
        spawnPickups();
    }

    void spawnPickups()
    {
        // Spawning waits while the next point is more than cameraOffset (5) units ahead of the
        // camera, so fruit appears just off screen.
        if (minPosX > camera.transform.position.x + cameraOffset) {   //Checking if minimum position is in the range of camera.
            return;
        }
        // The int Range excludes its upper bound and gives 0, 1 or 2, so about two in three spawns
        // take the first branch and one in three the 5-point branch.
        int random = UnityEngine.Random.Range(0, 3);                    //Generating a random number between 0 and 3.
        float randomX = UnityEngine.Random.Range (2f, 6f);              //randomX is the distance between each pickup which is less than 6 and greater than 2.
        // The position advances before placing, so pickups are 2 to 6 units apart. Example: -0.196
        // + 3.5 puts the first one at 3.304.
        minPosX = minPosX + randomX;                                    //Updating current minPosition for next spawning point.
        float randomY = UnityEngine.Random.Range (minPosY, maxPosY);    //Generating a random position for Y axis.
        if (random != 0)                                                
        {
            // Each common fruit counts 1 toward totalScore, except in Level 4, where the extra 4
            // below makes it 5.
            totalScore++;
            if(levelSettings.levelName == "Level 1") {
                carrot = Instantiate (Resources.Load ("Sprite/prefab/carrot")) as GameObject;       //Loading carrot from prefab directory
            } else if(levelSettings.levelName == "Level 2"){
                carrot = Instantiate (Resources.Load ("Sprite/prefab/banana")) as GameObject;       //Loading banana from prefab directory
            } else if(levelSettings.levelName == "Level 3"){
                carrot = Instantiate (Resources.Load ("Sprite/prefab/bellPepper")) as GameObject; 
            } else if(levelSettings.levelName == "Level 4"){
                carrot = Instantiate (Resources.Load ("Sprite/prefab/pear")) as GameObject;
                totalScore+=4;
            } else if(levelSettings.levelName == "Level 5"){
                carrot = Instantiate (Resources.Load ("Sprite/prefab/plum")) as GameObject;
            } else if(levelSettings.levelName == "Level 6"){
                carrot = Instantiate (Resources.Load ("Sprite/prefab/plum")) as GameObject;
            }
            carrot.transform.position = new Vector3(minPosX, randomY, 0);                       //Setting position of the carrot.

        } else
        {
            // The rarer fruit counts 5 toward totalScore on every level.
            totalScore+=5;
            if(levelSettings.levelName == "Level 1") {
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/strawberry")) as GameObject;//Loading strawberry from prefab directory
            } else if(levelSettings.levelName == "Level 2"){
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/cherry")) as GameObject;  //Loading cherry from prefab directory
            } else if(levelSettings.levelName == "Level 3"){
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/peach")) as GameObject;  //Loading peach from prefab directory
            } else if(levelSettings.levelName == "Level 4"){
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/apple")) as GameObject;  //Loading apple from prefab directory
            } else if(levelSettings.levelName == "Level 5"){
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/mango")) as GameObject;  //Loading mango from prefab directory
            } else if(levelSettings.levelName == "Level 6"){
                strawberry = Instantiate (Resources.Load ("Sprite/prefab/apple")) as GameObject;  //Loading apple from prefab directory
            }
            strawberry.transform.position = new Vector3(minPosX, randomY, 0);                   //Setting position of the strawberry.
        }

    }

}
