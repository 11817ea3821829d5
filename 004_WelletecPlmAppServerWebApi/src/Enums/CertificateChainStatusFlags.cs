/*
 * Mirrors X509ChainStatusFlags member for member, each set to the same numeric value, so a stored
 * chain status can be cast between the two enums without changing any bit.
 */
using System.Security.Cryptography.X509Certificates;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    /// <summary>
    /// The certificate chain check result (column _CHAIN_STATUS): the bits of X509ChainStatusFlags.
    /// </summary>
    [Flags]
    public enum CertificateChainStatusFlags
    {
        /// <summary>
        /// NoError is zero, so HasFlag(NoError) returns true for every value; test for a clean
        /// chain by equality with NoError instead.
        /// </summary>
        NoError = (int)X509ChainStatusFlags.NoError,
        NotTimeValid = (int)X509ChainStatusFlags.NotTimeValid,
        NotTimeNested = (int)X509ChainStatusFlags.NotTimeNested,
        /// <summary>
        /// Statuses combine by bitwise OR: a chain that is both revoked and has an untrusted root
        /// holds Revoked | UntrustedRoot, which ToString shows as "Revoked, UntrustedRoot", and
        /// (value &amp; Revoked) != 0 tests one of them.
        /// </summary>
        Revoked = (int)X509ChainStatusFlags.Revoked,
        NotSignatureValid = (int)X509ChainStatusFlags.NotSignatureValid,
        NotValidForUsage = (int)X509ChainStatusFlags.NotValidForUsage,
        UntrustedRoot = (int)X509ChainStatusFlags.UntrustedRoot,
        RevocationStatusUnknown = (int)X509ChainStatusFlags.RevocationStatusUnknown,
        Cyclic = (int)X509ChainStatusFlags.Cyclic,
        InvalidExtension = (int)X509ChainStatusFlags.InvalidExtension,
        InvalidPolicyConstraints = (int)X509ChainStatusFlags.InvalidPolicyConstraints,
        InvalidBasicConstraints = (int)X509ChainStatusFlags.InvalidBasicConstraints,
        InvalidNameConstraints = (int)X509ChainStatusFlags.InvalidNameConstraints,
        HasNotSupportedNameConstraint = (int)X509ChainStatusFlags.HasNotSupportedNameConstraint,
        HasNotDefinedNameConstraint = (int)X509ChainStatusFlags.HasNotDefinedNameConstraint,
        HasNotPermittedNameConstraint = (int)X509ChainStatusFlags.HasNotPermittedNameConstraint,
        HasExcludedNameConstraint = (int)X509ChainStatusFlags.HasExcludedNameConstraint,
        PartialChain = (int)X509ChainStatusFlags.PartialChain,
        CtlNotTimeValid = (int)X509ChainStatusFlags.CtlNotTimeValid,
        CtlNotSignatureValid = (int)X509ChainStatusFlags.CtlNotSignatureValid,
        CtlNotValidForUsage = (int)X509ChainStatusFlags.CtlNotValidForUsage,
        HasWeakSignature = (int)X509ChainStatusFlags.HasWeakSignature,
        OfflineRevocation = (int)X509ChainStatusFlags.OfflineRevocation,
        NoIssuanceChainPolicy = (int)X509ChainStatusFlags.NoIssuanceChainPolicy,
        ExplicitDistrust = (int)X509ChainStatusFlags.ExplicitDistrust,
        /// <summary>
        /// A member added here keeps the mirror intact only if it also takes its value from
        /// X509ChainStatusFlags.
        /// </summary>
        HasNotSupportedCriticalExtension = (int)X509ChainStatusFlags.HasNotSupportedCriticalExtension
    }
}
