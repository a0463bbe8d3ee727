namespace Selmerio.ai.core.pooling {

	/// <summary>
	/// 对象池中对象的接口
	/// </summary>
	public interface IPooling
	{
		/// <summary>
		/// 对象名称的识别标志,在AI对象池中作为key使用
		/// </summary>
		string objectName { get; }

		/// <summary>
		/// 是否在使用中
		/// </summary>
		bool isUsing { get; set; }

		/// <summary>
		/// 从池中取出时调用
		/// </summary>
		void OnCollect();

		/// <summary>
		/// 放回池中时调用
		/// </summary>
		void OnRelease();
	}
}//end namespace
