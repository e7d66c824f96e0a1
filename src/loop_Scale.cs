using UnityEngine;
/// <summary>
/// Pulses scale between min and max by speed per frame. The bounds use &gt;= and &lt;=, so the
/// scale can pass a bound by up to one step.
/// </summary>
public class loop_Scale : MonoBehaviour {
	public float speed =0.05f;
	public float max=1.2f;
	public float min=1f;

	private bool growing = true;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if(this.transform.localScale.x>=max){
			growing =false;
		}
		if(growing){
			this.transform.localScale+=new Vector3(speed, speed,0f);
		}else{
			this.transform.localScale-=new Vector3(speed, speed,0f);
		}
		if(this.transform.localScale.x<=min){
			growing = true;
		}
	}
}
