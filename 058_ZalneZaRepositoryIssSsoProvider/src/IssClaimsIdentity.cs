namespace ZalneZa.Repository.IssSsoProvider {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ZalneZa.Common.Security;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.SsoApi;

	/// <summary>Represents an identity bean for IFS Cloud SSO.</summary>
	internal class IssClaimsIdentity {
		private List<ClaimValue> _claims;
		/// <summary>Initializes a new instance of the <see cref="IssClaimsIdentity" /> class.</summary>
		/// <exception cref="ZalneZa.Repository.Common.Exceptions.SsoProviderException">There is no claims identity on the current thread.</exception>
		public IssClaimsIdentity() {
			System.Security.Claims.ClaimsIdentity identity = System.Threading.Thread.CurrentPrincipal.Identity as System.Security.Claims.ClaimsIdentity;

			if (identity == null) {
				throw new SsoProviderException(GetType(), "There is no claims identity on the current thread.");
			}

			// This constructor reads the claims of the current thread's principal; the other
			// constructor reads a flat list.
			_claims = Claims.ReadClaims(identity).ToList();
		}

		/// <summary>Initializes a new instance of the <see cref="IssClaimsIdentity" /> class.</summary>
		/// <param name="claims">The claims associated to the identity.</param>
		/// <exception cref="ArgumentNullException">Value cannot be null.
		/// Parameter name: claims</exception>
		public IssClaimsIdentity(List<String> claims) {
			ArgumentValidator.IsNotNull("claims", claims);

			List<Tuple<Claim, List<String>>> data = new List<Tuple<Claim, List<String>>>();
			Claim claim;

			// Entries alternate claim name and value. An odd count throws on the final value,
			// because i + 1 is past the end.
			for (Int32 i = 0; i < claims.Count; i += 2) {
				claim = Claims.Get(claims[i]);

				// Claim names that Claims.Get does not know are skipped together with their
				// values.
				if (claim == null)
					continue;

				// Repeated claims are merged, so a claim appearing several times, such as one per
				// security role, becomes a single ClaimValue holding all its values.
				Tuple<Claim, List<String>> info = data.FirstOrDefault(c => c.Item1 == claim);

				if (info == null) {
					info = new Tuple<Claim, List<String>>(claim, new List<String>());
					data.Add(info);
				}

				info.Item2.Add(claims[i + 1]);
			}

			_claims = new List<ClaimValue>();

			foreach (Tuple<Claim, List<String>> item in data) {
				_claims.Add(new ClaimValue(item.Item1, item.Item2));
			}
		}

		/// <summary>Gets a value indicating whether this identity is complete.</summary>
		/// <value><c>true</c> if this identity is complete; otherwise, <c>false</c>.</value>
		public Boolean IsComplete { get; private set; }

		/// <summary>Gets the current tenant of this identity.</summary>
		/// <value>The current tenant.</value>
		public String CurrentTenant {
			// First throws when there is no tenant claim; EnsureValid must have passed before this
			// is read.
			get { return _claims.First(c => c.Claim == Claims.Tenant).Value; }
		}

		/// <summary>Gets the current user of this identity.</summary>
		/// <value>The current user.</value>
		public SsoUser CurrentUser {
			get {
				ClaimValue cn = _claims.FirstOrDefault(c => c.Claim == Claims.CommonName);

				// UPN and Identity2 are required and First throws without them; a missing common
				// name leaves the name null.
				return new SsoUser(SsoProviderDefinitions.DorverenSs,
								   _claims.First(c => c.Claim == Claims.Upn).Value,
								   (cn == null ? null : cn.Value),
								   _claims.First(c => c.Claim == Claims.Identity2).Value);
			}
		}

		/// <summary>Gets the current user groups of this identity.</summary>
		/// <value>The current user groups.</value>
		public IEnumerable<SsoGroup> CurrentUserGroups {
			get {
				// This throws when there is no role claim, so the identity must be complete first.
				ClaimValue roles = _claims.First(c => c.Claim == Claims.SecurityRole);

				return roles.Values.Select(r => new SsoGroup(SsoProviderDefinitions.DorverenSs, r, null, r));
			}
		}

		/// <summary>Ensures this instance is valid.</summary>
		/// <exception cref="SsoProviderException">The identity is not valid.</exception>
		public void EnsureValid() {
			//Must have a tenant

			if (_claims.Any(c => c.Claim == Claims.Tenant)) {
				//Must have user identification
				if (_claims.Any(c => c.Claim == Claims.Identity2)) {
					//Everything is ok, the token is already validated by AuthorizationModule
					if (_claims.Any(c => c.Claim == Claims.Upn) &&
						_claims.Any(c => c.Claim == Claims.SecurityRole)) {
						// UPN and roles already present mean nothing is missing, so no lookup is
						// needed.
						IsComplete = true;
					//Must have BI token, session and identity to continue
					} else if (_claims.Any(c => c.Claim == Claims.BiToken) &&
							   _claims.Any(c => c.Claim == Claims.BiSession)) {
						try {
							// Without UPN or roles, the BI token and session must be checked
							// before the missing data may be fetched.
							Federation.ValidateBiPrincipal(_claims);
						} catch (Exception e) {
							throw new SsoProviderException(GetType(), e, Resources.Strings_Exceptions.Exp_SsoProvider_Authentication);
						}
						//Everything is ok, we still need to complete
						IsComplete = false;
					} else {
						throw new SsoProviderException(GetType(), Resources.Strings_Exceptions.Exp_SsoProvider_Authentication);
					}
				} else {
					throw new SsoProviderException(GetType(), Resources.Strings_Exceptions.Exp_SsoProvider_Authentication);
				}
			} else {
				throw new SsoProviderException(GetType(), Resources.Strings_Exceptions.Exp_SsoProvider_Authentication);
			}
		}

		/// <summary>Completes this identity, getting additional information from IAS if necessary.</summary>
		public void Complete(IssAttributeService service) {
			// Identity2 exists here because EnsureValid requires it before Complete is called.
			ClaimValue identity = _claims.First(c => c.Claim == Claims.Identity2);
			ClaimValue upn = _claims.FirstOrDefault(c => c.Claim == Claims.Upn);

			if (upn == null) {
				SsoUser user = service.FindUser(identity.Value);
				// FindUser returns null for an unknown identity, which fails authentication.
				if (user == null)
					throw new SsoProviderException(GetType(), Resources.Strings_Exceptions.Exp_SsoProvider_Authentication);
				upn = new ClaimValue(Claims.Upn, user.Name);

				_claims.Add(upn);
			}

			ClaimValue roles = _claims.FirstOrDefault(c => c.Claim == Claims.SecurityRole);

			if (roles == null) {
				IEnumerable<SsoGroup> groups = service.GetUserSecurityRoles(identity.Value);

				// Roles are stored by identifier, which for roles is the node name, so
				// CurrentUserGroups builds them with the same name and identifier.
				roles = new ClaimValue(Claims.SecurityRole, groups.Select(g => g.Identifier).ToList());

				_claims.Add(roles);
			}

			IsComplete = true;
		}
	}
}
