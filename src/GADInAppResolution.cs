using UnityEngine;

	/// <summary>
	/// Implicit values 0 to 3 follow declaration order, so reordering changes the numbers.
	/// RESOLUTION_SUCCESS is 0 and therefore the default.
	/// </summary>
	public enum GADInAppResolution {
		///
		/// <summary>
		/// The purchase was made successfully.
		/// </summary>
		RESOLUTION_SUCCESS,
		
		///
		/// <summary>
		/// The purchase failed for some reason. Maybe the user cancelled it or the purchasing service failed. 
		/// The user should try again in this case
		/// </summary>
		RESOLUTION_FAILURE,
		///
		/// <summary>
		/// The product ID was invalid. A bad product ID will never succeed. 
		/// The user should be told so.
		/// </summary>
		RESOLUTION_INVALID_PRODUCT,
		///
		/// <summary>
		/// The purchase was cancelled. The user should try again in that case
		/// </summary>
		RESOLUTION_CANCELLED,
	};
