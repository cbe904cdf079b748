/*
 * Builds a NewUser analytics event from whichever user and install details are given and queues
 * it. Each public NewUser overload forwards to CreateNewUser, filling the details it lacks with
 * null. CreateNewUser adds only the values that are present, keyed by server field names from
 * GA_ServerFieldTypes.Fields, and hands the table to GA_Queue under the GA_User category. If
 * nothing was present, it logs a warning and queues nothing.
 */
using System.Collections ;
public class GA_User {
		
	public enum Gender
	{
		/// <summary>
		/// Unknown adds no gender field to the event.
		/// </summary>
		Unknown = 0, Male = 1, Female = 2
	}
	
	public GA_User()
	{
		
	}
	
	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null,null,null,null,null,null,null);
	}

	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
	{
		// Arguments are positional: the seven install and Facebook fields go in as null here, and
		// android_adID fills the last slot.
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);	
	}

	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);	
	}
	
	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID) 
	{
		Hashtable eventHash = new Hashtable();
		// Gender is sent as the single character M or F.
		if(gender == Gender.Male)
		{
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		}
		else if(gender == Gender.Female)
		{
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');	
		}
		
		// A birth year of 0 counts as absent, while a friend count of 0 is still sent; both
		// numbers go out as strings.
		if(birth_year != null && birth_year != 0)
		{
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}
		
		if(friend_count != null)
		{
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}
		

		// Each string field is added only when not null, so an empty string is still sent.
		if(ios_id != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
		}
		
		if(android_id != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
		}
		
		if(platform != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
		}
		
		if(device != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
		}
		
		if(os != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
		}
		
		if(osVersion != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
		}
		
		if(sdk != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
		}
		
		if(installPublisher != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
		}
		
		if(installSite != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
		}
		
		if(installCampaign != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
		}
		
		if(installAdgroup != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
		}
		
		if(installAd != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
		}
		
		if(installKeyword != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
		}
		
		if(facebookID != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		}

		if(android_adID != null) {
			eventHash.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		}

		// The short overload reaches this with Unknown gender, a null or zero birth year and a
		// null friend count.
		if(eventHash.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");	
			return;
        }
			
		
		GA_Queue.AddItem(eventHash, GA_Submit.CategoryType.GA_User, false);


	}	

}
