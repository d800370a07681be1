using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using CobieResources = JALRANIX.DALTATRO.COBie.API.Localization.CobieResources;

namespace JALRANIX.DALTATRO.COBie.Core.JALRANIXContacts
{
	/// <summary>
	/// Represents a single COBie Contact that is stored in a list of heterogeneous elements using a <see cref="StoredCOBieContacts"/> instance.
	/// </summary>
	[Serializable]
	public class COBieContact
	{
		/// <summary>
		/// NIBS OmniClass Category for this contact.
		/// I.E if this person is part of the architectural design team, then C19 : Architect.
		/// For a structural engineer the category would be C19 : Structural Engineer
		/// </summary>
		public String Category { get; set; }
		/// <summary>
		/// Company name for this contact
		/// Maps to the COBie Company column
		/// </summary>
		public String Company { get; set; }
		/// <summary>
		/// Country for this contact
		/// I.E. United States or Canada
		/// </summary>
		public String Country { get; set; }
		/// <summary>
		/// Which Company department is this contact in,
		/// If this is a firm then which team or department are they part of.
		/// Department or Team
		/// </summary>
		public String Department { get; set; }
		/// <summary>
		/// Email address for this contact
		/// </summary>
		public String Email { get; set; }
		/// <summary>
		/// Family name or surname of this contact
		/// </summary>
		public String FamilyName { get; set; }
		/// <summary>
		/// Given name or first name of this contact
		/// </summary>
		public String GivenName { get; set; }
		/// <summary>
		/// Organization Code for the company for this contact. Usually a number.
		/// </summary>
		public String OrganizationCode { get; set; }
		/// <summary>
		/// Telephone number for this contact
		/// </summary>
		public String Phone { get; set; }
		/// <summary>
		/// Post or postal box info of this contact
		/// Some locations use a P.O. box or similar
		/// </summary>
		public String PostalBox { get; set; }
		/// <summary>
		/// Postal or Zip code of this contact
		/// </summary>
		public String PostalCode { get; set; }
		/// <summary>
		/// The US state that this contact is located
		/// </summary>
		public String StateRegion { get; set; }
		/// <summary>
		/// The Street address of the contact
		/// </summary>
		public String Street { get; set; }
		/// <summary>
		/// The City or Town of this contact
		/// </summary>
		public String Town { get; set; }

		/// <summary>
		/// BinaryFormatter does not run constructors, so deserialized contacts skip the email check
		/// and the defaults below.
		/// </summary>
		private COBieContact()
		{
			//This prevents this class from being created without specifying an email address
			//I.E. make it required
		}

		/// <summary>
		/// Constructor for Cobie Contact that works with <see cref="System.Runtime.Serialization.Formatters.Binary.BinaryFormatter"/> objects through serialization and deserialization.
		/// </summary>
		/// <param name="email">The email to use for the contact</param>
		/// <exception cref="ArgumentException">Thrown if the email is empty.</exception>
		public COBieContact(String email)
		{
			// Null or empty throws; a whitespace-only email is accepted.
			if ( String.IsNullOrEmpty( email ) )
				throw new ArgumentException( CobieResources.Warning_EmptyEmail );

			Email = email;
			// New contacts start with empty strings rather than nulls in every field.
			Company = String.Empty;
			Phone = String.Empty;
			Department = String.Empty;
			OrganizationCode = String.Empty;
			GivenName = String.Empty;
			FamilyName = String.Empty;
			Street = String.Empty;
			PostalBox = String.Empty;
			Town = String.Empty;
			StateRegion = String.Empty;
			PostalCode = String.Empty;
			Country = String.Empty;
			// Default category for a new contact until the user picks a classification.
			Category = "C19 : Other";
		}
	}

	/// <summary>
	/// Utilized when serializing contacts from DALTATRO.COBie.Core V15 to V16 This will only be run once per connection of model and FTE.
	/// </summary>
	public class SimpleSerializationBinder : SerializationBinder
	{
		/// <summary>
		/// Matched as an exact substring. A stored name with any other version or token text is not
		/// redirected.
		/// </summary>
		private const String OldAssemblyNameWithVersionAndPublicKeyToken = "AcCOBie, Version=1.0.0.2, Culture=neutral, PublicKeyToken=null";

		public override Type BindToType(string assemblyName, string typeName)
		{

			// The old container type name maps straight to the current class, whatever assembly
			// name it came with.
			if ( typeName == "AcCOBie.StoredCOBieContacts" )
				return typeof( StoredCOBieContacts );
			// Generic type names embed their argument assembly names, so the old name is replaced
			// in typeName as well as in assemblyName.
			if ( typeName.Contains( OldAssemblyNameWithVersionAndPublicKeyToken ) )
				typeName = typeName.Replace( OldAssemblyNameWithVersionAndPublicKeyToken, typeof( COBieContact ).Assembly.FullName );
			if ( assemblyName.Contains( OldAssemblyNameWithVersionAndPublicKeyToken ) )
				assemblyName = assemblyName.Replace( OldAssemblyNameWithVersionAndPublicKeyToken, typeof( COBieContact ).Assembly.FullName );
			// Type.GetType returns null for unknown names. Null and any type outside the contact
			// data both raise SerializationException, so the stream can only produce the listed
			// types.
			var type = Type.GetType( typeName + ", " + assemblyName );
			if ( type == null || !IsContactDataType( type ) )
				throw new SerializationException( $"Type '{typeName}' is not part of the stored contact data." );
			return type;
		}

		private static bool IsContactDataType(Type type)
		{
			// Arrays pass only when their element type passes. COBieContact[] is accepted,
			// Object[] is refused.
			if ( type.IsArray )
				return IsContactDataType( type.GetElementType() );
			// Both the definition and every argument must pass. SortedDictionary<String,
			// COBieContact> is accepted, List<String> is refused.
			if ( type.IsGenericType )
				return IsContactDataGenericDefinition( type.GetGenericTypeDefinition() ) && type.GetGenericArguments().All( IsContactDataType );
			return type == typeof( StoredCOBieContacts ) || type == typeof( COBieContact ) || type == typeof( String );
		}

		private static bool IsContactDataGenericDefinition(Type definition)
		{
			if ( definition == typeof( SortedDictionary<,> ) || definition == typeof( KeyValuePair<,> ) )
				return true;
			// The non-public helpers below are matched by full name only inside the core library
			// assemblies, so a same-named type elsewhere is refused.
			if ( definition.Assembly != typeof( SortedDictionary<,> ).Assembly && definition.Assembly != typeof( Object ).Assembly )
				return false;
			// These are internal types that a serialized SortedDictionary refers to. Refusing them
			// would fail every stored contact list.
			return definition.FullName == "System.Collections.Generic.TreeSet`1"
				|| definition.FullName == "System.Collections.Generic.GenericComparer`1"
				|| definition.FullName == "System.Collections.Generic.SortedDictionary`2+KeyValuePairComparer";
		}
	}

	/// <summary>
	/// This represents a collection of COBie contacts the can be saved to and restored from stream data (within a model).
	/// This should only be utilized with interactions with the JALRANIX interaction widget
	/// </summary>
	[Serializable]
	public class StoredCOBieContacts
	{
		#region Parameter Constants
		/// <summary>
		/// Existing models are found by this name and group, so changing either leaves previously
		/// stored contacts unread.
		/// </summary>
		public const String kParamName = "AcCOBie_StoredCOBieContacts";
		public const String kParamGroup = "AcCOBie";
		public const bool kParamVisible = false;
		/// <summary>
		/// This mirrors how the interaction widget interacts with this information.
		/// Even though is is apparently stored as an Instance based parameter, the Interaction widget sets this as allowing
		/// type based views to use it.
		/// </summary>
		public const bool kParamInstanceBinding = true;
		#endregion

		#region Properties
		/// <summary>
		/// This is the sorted dictionary of COBie contacts
		/// </summary>
		public SortedDictionary<String, COBieContact> DictContacts { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for StoredCOBieContacts that works with <see cref="System.Runtime.Serialization.Formatters.Binary.BinaryFormatter"/> objects through serialization and deserialization.
		/// </summary>
		public StoredCOBieContacts()
		{
			// Keys are ordered by the default string comparer, and adding a duplicate key throws.
			DictContacts = new SortedDictionary<String, COBieContact>();
		}
		#endregion
	}

	public interface IObjectParamMgrVersion
	{
		int GetVersion();
	}
}
