/*
 * Plays the truck's unload animation. Open tilts the container, swings the back cover and scales
 * and rotates the load. When the load's rotation ends, Close reverses all of it after a 2 second
 * delay and posts MissionComplete when that finishes.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 卡车关门动画与开门动画同样适用于平板车
/// </summary>
public class TruckAni : MonoBehaviour {

	public Transform container;//倾斜容器
	public Transform backCover;//后车门
	public Transform obj01;//货物
	
	public float animationTime=1.5f;//动画运动时间

	public bool isOpen = false;//是否开启

	public Vector3 containerTargetRotation;
	public Vector3 backCoverTargetRotation;
	public Vector3 obj01TargetRotation;

	public float objTargetScale_y;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	[ContextMenu("Open")]
	public void Open(){
        GameObject.Find("GoodTriger").GetComponent<GoodTriger>().Dao();
		container.DOLocalRotate(containerTargetRotation,animationTime);//DG插件控制旋转动画
		backCover.DOLocalRotate(backCoverTargetRotation,animationTime);
		
		obj01.DOScaleY(this.objTargetScale_y,animationTime);
		obj01.DOLocalRotate(obj01TargetRotation,animationTime).OnComplete(this.Close);

        if (GameObject.Find("TuiBan"))
        {
            // If an object named TuiBan exists, it grows to full size over 1 s, starting 4 s after
            // Open.
            GameObject.Find("TuiBan").transform.DOScale(Vector3.one, 1).SetEase(Ease.Linear).SetDelay(4.0f);
        }
		isOpen = true;
	}
	private void OpenComplete()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");//发布通知   
	}

	void Close(){
		container.DOLocalRotate(Vector3.zero,animationTime).SetDelay(2f);
		backCover.DOLocalRotate(Vector3.zero,animationTime).SetDelay(2f);
		
		obj01.DOScaleY(0,animationTime).SetDelay(2f);
		obj01.DOLocalRotate(Vector3.zero,animationTime).SetDelay(2f).OnComplete(this.CloseComplete);
		
		isOpen = false;
        // Car control returns as soon as Close starts, before the 2 second delay and the reverse
        // tweens finish.
        CarParkGameRule.instanse.userCar.canControl = true;
	}
	private void CloseComplete()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");//发布通知   
	}
}
