using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace AlnoLix.BPAAuthProvider
{
	/// <summary>
	/// 잘못된 Provider 형식에 대한 예외를 나타냅니다.
	/// </summary>
	[Serializable] internal class InvalidProviderTypeException : BPAAuthProviderException
	{
		/// <summary>
		/// InvalidProviderTypeException 내부 생성자
		/// </summary>
		/// <param name="resourceManager">예외 메세지 표시 언어 설정 상태</param>
		/// <param name="messageID">예외 메세지 ID</param>
		/// <param name="innerException">예외 메세지에 추가적으로 필요한 Exception 메세지</param>
		internal InvalidProviderTypeException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException) : base(resourceManager, messageID, innerException)
		{
		}

		/// <summary>
		/// InvalidProviderTypeException 생성자
		/// </summary>
		/// <param name="Info">Exception 정보</param>
		/// <param name="Context">Exception 발생 환경</param>
		protected InvalidProviderTypeException(SerializationInfo Info, StreamingContext Context) : base(Info, Context)
		{
		}

		/// <summary>
		/// Provider의 예외를 serialization 구현으로 나타냅니다.
		/// </summary>
		/// <param name="Info"> 정보 오브젝트 </param>
		/// <param name="Context"> 특정한 소스나 목적지를 포함하고 있는 컨텍스트 </param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo Info, StreamingContext Context)
		{
			// This type adds no fields, so the base class writes all serialized state, and the
			// protected constructor hands the same info back to the base on deserialization.
			base.GetObjectData (Info, Context);
		}
	}
}
