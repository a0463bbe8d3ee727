using UnityEngine;

namespace Selmerio.ai.core.pooling {

	/// <summary>
	/// 对象池中的基类
	/// </summary>
	public abstract class PoolObject : MonoBehaviour, Selmerio.ai.core.pooling.IPooling
	{
		/// <summary>
		/// 对象名称的识别标志,在AI对象池中作为key使用
		/// </summary>
		public virtual string objectName
		{
			get {return "";}
		}
		
		/// <summary>
		/// 是否在使用中
		/// </summary>
		public bool isUsing { get; set; }
		
		
		/// <summary>
		/// isUsing is set before activation, so OnEnable handlers on this object already see it as
		/// in use.
		/// </summary>
		public virtual void OnCollect()
		{
			//在AI中的对象名称赋值后会触发
			isUsing = true;
			gameObject.SetActive (true);
		}
		/// <summary>
		/// isUsing is cleared before deactivation, so OnDisable handlers already see the object as
		/// free.
		/// </summary>
		public virtual void OnRelease()
		{
			//在AI中的对象计数器为0的时候,会触发
			isUsing = false;
			gameObject.SetActive (false);
		}  
	}
}//end namespace
