using System;
using Amazon;
using Amazon.CloudWatch;
using Amazon.EC2;
using Amazon.SimpleNotificationService;

namespace ELLEDEX.Monitor.CloudManagement.Amazon
{
	/// <summary>
	/// A class for creation of amazon service clients.
	/// </summary>
	class AmazonClientFactory
	{
		/// <summary>
		/// This stays null under the parameterless constructor. Every client getter throws until
		/// Settings is assigned with both keys.
		/// </summary>
		AmazonSettings settings;

		/// <summary>
		/// Initializes a new instance of the <see cref="AmazonClientFactory"/> class.
		/// </summary>
		public AmazonClientFactory()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AmazonClientFactory"/> class.
		/// </summary>
		/// <param name="settings">The amazon cloud API settings.</param>
		public AmazonClientFactory(AmazonSettings settings)
		{
			// The setter already validates, so a null or keyless settings object throws here.
			// Validate runs again on the next line as well.
			this.Settings = settings;

			this.Validate();
		}

		/// <summary>
		/// Gets or sets the settings.
		/// </summary>
		/// <value>
		/// The amazon cloud API settings.
		/// </value>
		public AmazonSettings Settings
		{
			get { return this.settings; }
			set
			{
				this.settings = value;
				// Assigning null, or settings with an empty key, throws at once. The field has
				// already taken the new value when that happens.
				this.Validate();
			}
		}

		/// <summary>
		/// Gets the amazon cloud watch client.
		/// </summary>
		/// <param name="region">The region.</param>
		/// <returns>
		/// The amazon cloud watch API client.
		/// </returns>
		public AmazonCloudWatchClient GetCloudWatchClient(string region)
		{
			// Keys are checked again on every call, because AmazonSettings is mutable and its keys
			// can be cleared after assignment.
			this.Validate();

			// RegionEndpoint.GetBySystemName expects an identifier such as "us-east-1", not a
			// display name.
			return new AmazonCloudWatchClient(this.Settings.AccessKey, this.Settings.SecretKey, RegionEndpoint.GetBySystemName(region));
		}

		/// <summary>
		/// Gets the amazon cloud watch client.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		/// <returns>
		/// The amazon cloud watch API client.
		/// </returns>
		public AmazonCloudWatchClient GetCloudWatchClient(RegionEndpoint endpoint = null)
		{
			this.Validate();

			if(endpoint != null) return new AmazonCloudWatchClient(this.Settings.AccessKey, this.Settings.SecretKey, endpoint);

			// With no endpoint given, the client uses the SDK's default region resolution.
			return new AmazonCloudWatchClient(this.Settings.AccessKey, this.Settings.SecretKey);
		}

		/// <summary>
		/// Gets the amazon EC2 client.
		/// </summary>
		/// <param name="region">The region.</param>
		/// <returns>
		/// The amazon EC2 API client.
		/// </returns>
		public IAmazonEC2 GetEC2Client(string region)
		{
			this.Validate();

			return new AmazonEC2Client(this.Settings.AccessKey, this.Settings.SecretKey, RegionEndpoint.GetBySystemName(region));
		}

		/// <summary>
		/// Gets the amazon EC2 client.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		/// <returns>
		/// The amazon EC2 API client.
		/// </returns>
		public IAmazonEC2 GetEC2Client(RegionEndpoint endpoint = null)
		{
			this.Validate();

			if(endpoint != null) return new AmazonEC2Client(this.Settings.AccessKey, this.Settings.SecretKey, endpoint);

			// With no endpoint given, the EC2 client uses the SDK's default region resolution.
			return new AmazonEC2Client(this.Settings.AccessKey, this.Settings.SecretKey);
		}

		/// <summary>
		/// Gets the amazon simple notification service client.
		/// </summary>
		/// <param name="region">The region.</param>
		/// <returns>
		/// The simple notification service client.
		/// </returns>
		public AmazonSimpleNotificationServiceClient GetSNSClient(string region)
		{
			this.Validate();

			return new AmazonSimpleNotificationServiceClient(this.Settings.AccessKey, this.Settings.SecretKey, RegionEndpoint.GetBySystemName(region));
		}

		private void Validate()
		{
			// Both keys must be non-null and non-empty. Whitespace-only keys pass this check.
			if(this.Settings == null || string.IsNullOrEmpty(this.Settings.AccessKey) || string.IsNullOrEmpty(this.Settings.SecretKey))
			{
				throw new Exception("Invalid access credentials.");
			}
		}
	}
}
