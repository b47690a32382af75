using System;
using System.Security.Cryptography;
using Rebex;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Encapsulates an instance of a cryptographic message of a type specified by the Content property.
	/// </summary>
	public class ContentInfo
	{
		/// <summary>
		/// The content type is fixed at construction. Only the content can change afterwards, and
		/// only through SetContent.
		/// </summary>
		private readonly ObjectIdentifier m_contentType;
		private byte[] m_content;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentInfo"/> class from the provided content.
		/// </summary>
		/// <param name="content">A byte array that represents the content and for which the content type is initialized to the PKCS #7 data content type by default.</param>
		public ContentInfo(byte[] content)
			: this(new ObjectIdentifier("1.2.840.113549.1.7.1"), content)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentInfo"/> class from the provided content type and content.
		/// </summary>
		/// <param name="contentType">A <see cref="ObjectIdentifier"/> object that represents the type of the content.</param>
		/// <param name="content">A byte array that represents the content. </param>
		public ContentInfo(ObjectIdentifier contentType, byte[] content)
		{
			if (contentType == null)
				throw new ArgumentNullException("contentType");
			if (content == null)
				throw new ArgumentNullException("content");

			// The content array is stored as given rather than copied, so later writes by the
			// caller show through Content.
			m_contentType = contentType;
			m_content = content;
		}

		/// <summary>
		/// Gets the type of the content.
		/// </summary>
		public ObjectIdentifier ContentType
		{
			get { return m_contentType; }
		}

		/// <summary>
		/// Gets the content encapsulated by this object.
		/// </summary>
		public byte[] Content
		{
			get { return m_content; }
		}

		/// <summary>
		/// Unlike the constructor, this accepts null without a check, so Content may be null
		/// afterwards.
		/// </summary>
		internal void SetContent(byte[] value)
		{
			m_content = value;
		}
	}
}
