namespace ELLEDEX.Monitor.CloudManagement.Amazon
{
	/// <summary>
	/// Represents amazon cloud watch API setting.
	/// </summary>
	public class AmazonSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AmazonSettings"/> class.
		/// </summary>
		public AmazonSettings()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AmazonSettings"/> class.
		/// </summary>
		/// <param name="accessKey">The access key.</param>
		/// <param name="secretKey">The secret key.</param>
		public AmazonSettings(string accessKey, string secretKey)
		{
			// Neither key is checked here. Checking happens when the settings are handed to
			// AmazonClientFactory.
			this.AccessKey = accessKey;
			this.SecretKey = secretKey;
		}
			
		/// <summary>
		/// Gets or sets the amazon access key.
		/// </summary>
		/// <value>
		/// The amazon API access key.
		/// </value>
		public string AccessKey { get; set; }
			
		/// <summary>
		/// Gets or sets the amazon secret key.
		/// </summary>
		/// <value>
		/// The amazon API secret key.
		/// </value>
		public string SecretKey { get; set; }
	}
}
