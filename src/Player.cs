/*
 * Drives the player: arrow keys add up, down or rightward force, a repeating check pushes it
 * forward when it slows, and collisions or particle hits take health from the static Status. Awake
 * fills ReferenceObject's lookups before Start builds Status, which RealtimeOutUI reads one frame
 * later as full health. A hit that arrives when health is already 0 runs DeathBehavior once. That
 * spawns a corpse, shows the game-over UI, and lets the body fall and tumble.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    GameObject Camera;
    CameraCon cameraS;
    UI GameUI;

    bool DeathFlag;

    /// <summary>
    /// Static, so other components read health through Player.Status without a reference; Setup
    /// rebuilds it in every scene.
    /// </summary>
    public static CharacterStates Status;

    /// <summary>
    /// Magnitude of every key-driven force.
    /// </summary>
    float FlightForce = 64f;

    Rigidbody PlayerBody;


    [SerializeField]
    GameObject HitEffect01;//爆発
    [SerializeField]
    GameObject Fire_02;//小さい火
    [SerializeField]
    GameObject Spray;//噴煙
    [SerializeField]
    GameObject DetonatorIgnitor;//着火
    [SerializeField]
    GameObject PlayerCorpse;//崩れる体

    bool DuringAddForce;//addforceの処理が終了しているかどうか

    void Awake()
    {
        ReferenceObject.Awakes();
    }

    void Start()
    {
        Setup();
        //IvokeRepeating 開始時間、スパン 
        InvokeRepeating("IfDecelerationToAcceleration", 5f, 3f);
    }

    void Setup()//最初にオブジェクトを探してその参照を保持しておく(操作中のみ)
    {
        PlayerBody = GetComponent<Rigidbody>();
        cameraS = GetComponent<CameraCon>();
        GameUI = GetComponent<UI>();
        cameraS.Get();

        

        // Only map_01 differs: its first CharacterStates argument is 6 instead of 30.
        switch (Application.loadedLevelName)
        {
            case "map_01":
                Status = new CharacterStates(6, FlightForce);
                break;

            case "map_02":
                Status = new CharacterStates(30, FlightForce);
                break;

            case "map_03":
                Status = new CharacterStates(30, FlightForce);
                break;
            default:
                Status = new CharacterStates(30, FlightForce);
                break;


        } 
    }

    void Update()
    {
        // The camera stops following once DeathFlag is set, but key input keeps running after
        // death.
        if (!DeathFlag)
        {
            cameraS.SetPosUpdate();//カメラの位置更新
        }
        KeyControl();
    }

    void IfDecelerationToAcceleration()//もしプレイヤーの前に進む速度が遅くなれば、プレイヤーを右にaddforceさせる関数
    {
        if (!DuringAddForce)//addforceの処理が終了しているかどうかを見て、重複しないようにする処理
        {
            // Tests only x velocity, so moving left also counts as slow.
            if (PlayerBody.velocity.x < 7)//条件
            {
                gameObject.AddComponent<AddForceMan>();//プレイヤーを右にパンチさせる
                DuringAddForce = true;//addforceの処理フラグ
                Invoke("ChangeAddForceFlag", 3f);//3秒後に処理終了フラグをおろす
            }
        }
    }

    void KeyControl()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Up();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Down();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Acceleration();
        }
    }

    void ChangeAddForceFlag()
    {
        DuringAddForce = false;
    }

    void ReturnRotate()//回転トゥイーン終わった後元の角度に戻す
    {
        // Called by name through the oncomplete entry of RightTable and LeftTable once the tilt
        // tween ends.
        iTween.RotateTo(gameObject, MyTween.CentorTable);
    }

    public void Up()
    {

        // RotateFrom sets the object to the table's x angle and tweens it back to its current
        // rotation.
        iTween.RotateFrom(gameObject, MyTween.RightTable);//上に行けそうな勢い
        GetComponent<Rigidbody>().AddForce(Vector3.up * FlightForce);
        Instantiate(HitEffect01, gameObject.transform.position, Quaternion.identity);
        Resources.UnloadUnusedAssets();

    }

    public void Down()
    {

        iTween.RotateFrom(gameObject, MyTween.LeftTable);//下に行けそうな勢い
        GetComponent<Rigidbody>().AddForce(Vector3.down * FlightForce);
        Instantiate(HitEffect01, gameObject.transform.position, Quaternion.identity);

        Resources.UnloadUnusedAssets();

    }
    public void Acceleration()//右に加速
    {
        GetComponent<Rigidbody>().AddForce(Vector3.right * FlightForce);

        Instantiate(HitEffect01, gameObject.transform.position, Quaternion.identity);
    }
    public void Deceleration()
    {
        GetComponent<Rigidbody>().AddForce(Vector3.left * FlightForce);

        Instantiate(HitEffect01, gameObject.transform.position, Quaternion.identity);
    }

    void OnCollisionEnter(Collision other)//Enter時
    {
        // Only Obstacle and Terrain tags hurt on contact, and not after death; particle hits skip
        // that check, but DamageBehavior still runs death only once.
        if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "Terrain")
        {
            if (!DeathFlag)
                DamageBehavior();
        }

        
    }

    void OnParticleCollision(GameObject other)//Enter時//ParticleCollision
    {
        DamageBehavior();
    }

    /// <summary>
    /// Example with Hp 6: six hits take it to 0 and update the health bar; the seventh finds 0 and
    /// triggers death.
    /// </summary>
    void DamageBehavior()
    {
        if (Status.Hp > 0)
        {
            Status.Hp--;

            ReferenceObject.HealthBarColor.SendMessage("OutHp", Status.Hp);
            ReferenceObject.DamageCount++;
        }
        else
        {
            if (!DeathFlag)
            {
                DeathBehavior();
                DeathFlag = true;
            }
        }

        // Added on every hit, including at 0 Hp and after death.
        gameObject.AddComponent<DamageBehaviour>();
    }


    public void DeathBehavior()//死んだ時の処理
    {
        GameObject RemainedCorpse = Instantiate(PlayerCorpse, gameObject.transform.position, Quaternion.identity) as GameObject;//体が崩れる
        RemainedCorpse.GetComponent<PlayerCorpseDontDestroy>().WhenInstantiate();
        ReferenceObject.DeathCount++;
        GameUI.Show_GAMEOVER();//UIのGAMEOVERをみえるように設定
        cameraS.CameraTweenDeathRotate();//カメラに倒れこんでくるように指示

        AllDetachEffect();//余計なエフェクトを消す
        PlayExplosion();//爆発&火+不透明の前準備]//このプレイヤーオブジェクトに爆発を停止した状態ぷらぐしており、色が変わった後にパーティクルを発射するころで爆発が起こる
        iTween.ColorTo(gameObject, Color.red, 1.2f);//色が変わる

        PlayerBody.useGravity = true;//重力の影響を受けるように設定
        PlayerBody.constraints = RigidbodyConstraints.None;//開放
        PlayerBody.AddTorque(10000, 400, 50);//回転させる
        PlayerBody.AddForce(Vector3.right * 700);//右に回避的な勢いでとばす

    }

    void AllDetachEffect()
    {
        // GameObject.Find matches only the first active object with each name.
        Destroy(GameObject.Find("Fire Spray"));
        Destroy(GameObject.Find("RocketFire01"));
    }

    void PlayExplosion()
    {
        Instantiate(HitEffect01, gameObject.transform.position, Quaternion.identity);//爆発が自分の死亡位置に生成


        GameObject InstantiateFireSmall = Instantiate(Fire_02, gameObject.transform.position, Quaternion.identity) as GameObject;   //火がちらほらしているやつを生成
        GameObject InstantiateParFume = Instantiate(Spray, gameObject.transform.position, Quaternion.identity) as GameObject;    //噴煙
        GameObject InstantiateDetonatorIgnition = Instantiate(DetonatorIgnitor, gameObject.transform.position, Quaternion.identity) as GameObject;    //着火

        // Parenting makes the fire, smoke and ignition effects follow the tumbling body.
        InstantiateFireSmall.transform.parent = gameObject.transform;
        InstantiateParFume.transform.parent = gameObject.transform;
        InstantiateDetonatorIgnition.transform.parent = gameObject.transform;
    }


}
