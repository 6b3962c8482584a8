namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// R is constrained to Result, so every handler can read getStatus() before using the rest.
	/// </summary>
	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		///  Called when the asynchronous call is completed.
		/// 
		/// It is important to note that it is the responsibility of the asynchronous call
		/// to check the status code of the result and take the appropriate action.
		/// </summary>
		/// <param name="arg_Result_1"> <see cref="Result"/> </param>
		void onResult(R arg_Result_1);
	}
}
