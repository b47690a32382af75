namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    /// Represents a user id group pair class.
    /// </summary>
    public class UserIDGroupPair
    {
        /// <summary>
        /// Values are stored as given. None of them is checked, so any of them may be null.
        /// </summary>
        internal UserIDGroupPair(string userId, string groupId, string groupName)
        {
            this.UserId = userId;
            this.GroupId = groupId;
            this.GroupName = groupName;
        }

        /// <summary>
        /// <para>Gets the user id.</para>
        /// </summary>
        public string UserId { get; internal set; }

        /// <summary>
        /// <para>Gets the group id.</para>
        /// </summary>
        public string GroupId { get; internal set; }

        /// <summary>
        /// <para>Gets the group name.</para>
        /// </summary>
        public string GroupName { get; internal set; }

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // Unlike the other types here, nulls print as blanks here rather than "-empty-".
            return string.Format("[UserIDGroupPair]: UserID={0}, GroupID={1}, GroupName={2};", UserId, GroupId, GroupName);
        }
    }
}
