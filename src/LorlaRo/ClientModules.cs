/*
 * Protobuf-serializable record pairing a client name with its content modules; the Modules getter
 * creates an empty list on demand, so reading it never yields null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace TalraFen
{
	[Serializable, ProtoContractAttribute]
	public class ClientModules
	{
		string clientname;
		List<ContentLoadModule> modules;

		public ClientModules()
		{

		}

		[ProtoMember(1)]
		public string Clientname { get => clientname; set => clientname = value; }
		[ProtoMember(2)]
		public List<ContentLoadModule> Modules {
			// If the field is null, from construction or from a null assignment, an empty list is
			// stored and returned so that later additions persist.
			get {
				if (modules == null) {
					modules = new List<ContentLoadModule> ();
				}
				return modules; 
			}
			set => modules = value;
		}
	}
}
