/*
 * Exposes the current tenant and user, each with an availability flag.
 */
using System;
namespace ZalneZa.Common.Application {
	public interface ISecurityProvider {
		Tenant Tenant { get; }

		Boolean IsTenantAvailable { get; }

		ObjectId UserId { get; }

		String User { get; }

		Boolean IsUserAvailable { get; }
	}
}
