using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;

namespace System.Security.Jwt
{
    /// <summary>
    /// JWT Issuer Interface
    /// </summary>
    public interface IJwtIssuerOptions
    {
        /// <summary>
        /// 4.1.1.  "iss" (Issuer) Claim - The "iss" (issuer) claim identifies the principal that issued the JWT.  The processing
        ///          of this claim is generally application specific. NOTE: You must replace JwtIssuer in appsettings.json
        /// </summary>
        /// <value>JwtIssuerOptions.Issuer</value>
        string Issuer { get; }

        /// <summary>
        /// 4.1.3.  "aud" (Audience) Claim - The "aud" (audience) claim identifies the recipients that the JWT is intended for.
        ///    Each principal intended to process the JWT MUST identify itself with a value in the audience claim.
        ///    If the principal processing the claim does not identify itself with a value in the "aud" claim when this claim is present,
        ///    then the JWT MUST be rejected.  In the general case, the "aud" value is an array of case- sensitive strings,
        ///    each containing a StringOrURI value. In the special case when the JWT has one audience, the "aud" value MAY be a
        ///    single case-sensitive string containing a StringOrURI value. The interpretation of audience values is generally application specific. NOTE: JwtIssuerOptions.Audiences
        /// </summary>
        string Audience { get; }

        /// <summary>
        /// ValidFor
        /// </summary>
        TimeSpan ValidFor { get; }

        /// <summary>
        /// 4.1.5.  "nbf" (Not Before) Claim - The "nbf" (not before) claim identifies the time before which the JWT MUST
        /// NOT be accepted for processing
        /// </summary>
        DateTime NotBefore { get; }

        /// <summary>
        /// 4.1.6.  "iat" (Issued At) Claim - The "iat" (issued at) claim identifies the time at which the JWT was issued. 
        /// </summary>
        /// <value>DateTime.UTCNow</value>
        DateTime IssuedAt { get; }

        /// <summary>
        /// 4.1.4.  "exp" (Expiration Time) Claim - The "exp" (expiration time) claim identifies the expiration time on or after which
        ///    the JWT MUST NOT be accepted for processing.  The processing of the "exp" claim requires that the current date/time MUST
        ///    be before the expiration date/time listed in the "exp" claim.
        /// </summary>
        /// <value>DateTime.UtcNow.Add(ValidFor)</value>
        DateTime Expires { get; }

        ///<summary>
        /// JwtIssuerOptions.JtiGenerator
        /// 4.1.7.  "jti" (JWT ID) Claim - Uniquness of the request
        ///</summary>
        Task<string> JtiGenerator();

        /// <summary>
        /// The SigningCredentials to use when generating the JWT.
        /// </summary>
        /// <value>JwtIssuerOptions.SigningCredentials</value>
        SigningCredentials SigningCredentials { get; }
    }


}
