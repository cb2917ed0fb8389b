/*
 * Runs a conveyor belt that sends a fixed number of goods toward a drop point. StartTransmit,
 * which works once, turns on the belt camera. Update then scrolls the belt texture, spawns one
 * item at a time at the StartPoint child and pushes it. OnCollisionExit releases the item toward
 * DropTarget and asks for the next one. After goodsCount items a fade calls StopTransmit, which
 * destroys the spawned goods and gives control back to the car.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 传送带控制脚本
/// </summary>
public class TransmissionControl : MonoBehaviour 
{
	public Camera transmissionCamera;
 	public Material belt;//贴图材质赋值
    public float speed;//速率
    public bool inMoving = false;//是否在运动
    public GameObject[] goodsGameObject;//货物列表
    public int goodsCount=10;
    public int objectIndex = 0;
    public GameObject movingGameObject;//正在运动的物体
    public Vector3 goodslocalPosition;//货物默认生成坐标
    public Vector3 velocitySpeed;//运输速度
    public string goodsName;//货物名称
    public PhysicMaterial newMaterial;//货物生成后材质干扰
    /// <summary>
    /// hasTransmit keeps StartTransmit from running twice; needGoods allows a new item only after
    /// the previous one has left the belt.
    /// </summary>
    private bool hasTransmit = false;
    private bool needGoods = true;
    public string[] nameList = new string[] { "Box", "Stone", "Bag", "Pipe" };
    Vector3 localAngle;
    public List<GameObject> goods = new List<GameObject>();
    Vector2 offset = Vector2.zero;

    static TransmissionControl instance = null;
    public static TransmissionControl GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        transform.parent = transform.root.parent;
    }
    public void StartTransmit()
    {
        if (!hasTransmit)
        {
            inMoving = true;
            hasTransmit = true;
            transmissionCamera.gameObject.SetActive(true);
        }
    }
    public void StopTransmit()
    {
        inMoving = false;
        transmissionCamera.gameObject.SetActive(false);
        GameObject.Find("GoodTriger").GetComponent<GoodTriger>().Show();
        for (int i = 0; i < goods.Count;i++ )
        {
            Destroy(goods[i]);
        }
        CarParkGameRule.instanse.userCar.canControl=true;
    }

    void Start()
    {
        instance = this;
        this.inMoving = false;
        this.transmissionCamera.gameObject.SetActive(false);
        this.belt.mainTextureOffset = offset;
        this.goodsGameObject = GameObject.FindGameObjectsWithTag("Goods");
        this.objectIndex = 0;
        // Init runs 0.1 s later and converts velocitySpeed from local to world space;
        // TransformVector also applies the object's scale.
        this.Invoke("Init", 0.1f);
    }
    void Init()
    {
        this.velocitySpeed = this.transform.TransformVector(this.velocitySpeed);
        this.localAngle = this.transform.TransformVector(new Vector3(0, 0, 340));        
    }
    void Update()
    {        
        if (this.inMoving)
        {
            // The offset grows by speed each frame, so the scroll rate depends on frame rate.
            offset.x += this.speed;            
            this.belt.mainTextureOffset = offset;

            if (needGoods)
            {
                if (this.objectIndex < this.goodsCount)
                {
                    needGoods = false;
                    // Random.Range with ints excludes 7, so one of goods entries 0 to 6 is copied,
                    // and the GoodTriger list needs at least seven.
                    movingGameObject = Instantiate(GameObject.Find("GoodTriger").GetComponent<GoodTriger>().goods[Random.Range(0,7)].gameObject)as GameObject;
                    if (transform.FindChild("StartPoint"))
                    {
                        movingGameObject.transform.forward = transform.FindChild("StartPoint").forward;
                        movingGameObject.transform.position = transform.FindChild("StartPoint").position;
                    }
                    movingGameObject.SetActive(true);
                    movingGameObject.GetComponent<Collider>().material = newMaterial;
                    movingGameObject.transform.parent = this.transform;
                    movingGameObject.transform.parent = null;
                    movingGameObject.name = goodsName;                    
                    // Freezes the position axis across the belt's travel; when both x and z exceed
                    // 1, the z check overwrites the x one.
                    if (Mathf.Abs(this.velocitySpeed.x) > 1)
                    {
                        movingGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
                    }
                    if (Mathf.Abs(this.velocitySpeed.z) > 1)
                    {
                        movingGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX;
                    }
                    this.objectIndex++;
                    goods.Add(movingGameObject);
                    // On the last item the fade starts, and it names StopTransmit by string.
                    if (objectIndex == goodsCount)
                    {
                        FadeEffect.DoFade(0.5f, this.gameObject, "StopTransmit", 0.5f);
                    }
                }
                else
                {
                    movingGameObject = null; 
                }
            }
            if (movingGameObject != null)
            {
                // Velocity is reset every frame while the item rides the belt, with y zeroed; a
                // level StartPoint gives speed 7, and a tilted one gives less.
                Vector3 push = transform.FindChild("StartPoint").forward*7;
                push.y = 0;
                movingGameObject.GetComponent<Rigidbody>().velocity = push;
            }
        }
    }
    void OnTransmitObject()
    {
    }

    void OnCollisionEnter(Collision collision)
    {        
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        // Only the item still named goodsName counts; renaming it to Good below stops it from
        // triggering this again.
        if (collisionInfo.gameObject.name == goodsName)
        {
            if (movingGameObject != null)
            {
                movingGameObject.GetComponent<Rigidbody>().freezeRotation = false;
                movingGameObject.transform.parent = null;
                PhysicMaterial pm = new PhysicMaterial();
                movingGameObject.GetComponent<Collider>().material = pm;
                movingGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                movingGameObject.name = "Good";
                
                Vector3 offesetToDrop = GameObject.Find("DropTarget").transform.position-(movingGameObject.transform.position);
                offesetToDrop.y = movingGameObject.GetComponent<Rigidbody>().velocity.y;
                // Keeps 70% of the current speed, aimed horizontally at DropTarget with the item's
                // own vertical velocity mixed into the direction; e.g. speed 7 becomes 4.9.
                movingGameObject.GetComponent<Rigidbody>().velocity = offesetToDrop.normalized * movingGameObject.GetComponent<Rigidbody>().velocity.magnitude * 0.7f;
                sendspeed--;
            }
            // Lets Update spawn the next item on a following frame.
            this.needGoods = true;            
        }         
    }
    float sendspeed = 5;
}
