/*
 * Moves an object along a randomized launch velocity under scaled 2D gravity. OnEnable picks a
 * direction within m_Angle ± m_RandRange degrees and a speed within m_Speed ± m_RandSpeed.
 * UpdateBounce moves the position and then adds gravity to the velocity, pinning z to m_ZOrder.
 * Update calls it only when m_AutoUpdate is set; otherwise another caller must invoke
 * UpdateBounce.
 */
using UnityEngine;

public class RandomBounce : MonoBehaviour
{
    [Angle]
	public float m_Angle;
	public float m_RandRange;
	public float m_Speed;
	public float m_ZOrder;
	public float m_RandSpeed;
	public bool m_AutoUpdate;
	
	protected Transform m_Tf;
	[HideInInspector]
	public Vector3 m_Vel;
	public float m_GravityMult = 1.0f;

	public virtual void Awake ()
	{
		m_Tf = transform;
	}
	
    public virtual void OnEnable ()
	{
		m_Vel = Quaternion.Euler(0,0,m_Angle + Random.Range(-m_RandRange, m_RandRange)) * Vector3.right * (m_Speed + Random.Range(-m_RandSpeed, m_RandSpeed));
	}
	
	public void UpdateBounce ()
	{
		Vector3 pos = m_Tf.position;
		pos += m_Vel * Time.deltaTime;
		pos.z = m_ZOrder;
		m_Tf.position = pos;
		
		m_Vel += (Vector3)Physics2D.gravity * Time.deltaTime * m_GravityMult;
	}
	
	void Update ()
	{
		if (m_AutoUpdate)
			UpdateBounce();
	}
	
	public virtual void OnDrawGizmosSelected ()
	{
		Vector3 right = Quaternion.Euler(0,0,m_Angle) * Vector3.right;
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0,0,-m_RandRange) * right);
		Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0,0,+m_RandRange) * right);
	}
}
