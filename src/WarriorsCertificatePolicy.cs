/*
 * Accepts HTTPS certificates for web requests: no reported problem passes. Otherwise the problem
 * code and certificate hash are logged. A code named in CertificateProblem is rejected. An unnamed
 * code passes only when the certificate's SHA1 hash is in the fixed fingerprint set.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using UnityEngine;

public class WarriorsCertificatePolicy : ICertificatePolicy // System.Net.ICertificatePolicy
{
	/// <summary>
	/// Compared with GetCertHashString as exact strings, so entries must match its format.
	/// </summary>
	private readonly HashSet<string> knownSHA1Fingerprints = new HashSet<string>()
	{
		"FA803CD8677FBF5FEE6A958303E0EE4CD42D57D8",
		"F58FF04A42E7C880C72BFBA37458B7D478B2E87E",
		"0751C9FE8BAAEC9A20A268389967294E6C57908A",
		"A031C46782E6E6C662C2C87C76DA9AA62CCABD8E",
		"51A6D643AF4AF2B4DB59C37AE43E6AC0F46386E4",
		"D789D7B7CF3FE9E8C2D5D4F286E19BCFD551FC4C",
	};

	public bool CheckValidationResult(ServicePoint sp,
									  X509Certificate certificate,
									  WebRequest request,
									  int problem)
	{
		if (problem == 0)
		{
			// A-OK!
            Debug.Log("Certificate A-OK for: " + request.RequestUri);
			return true;
		}

		bool allowed = false;
		var actualCertHash = certificate.GetCertHashString();
		Debug.Log("Potential certificate problem accessing " + request.RequestUri + " ~ " + actualCertHash);

		// A recognised problem code is rejected even when the fingerprint is known.
		if (Enum.IsDefined(typeof (CertificateProblem), (long) problem))
		{
			Debug.Log(String.Format("Problem code 0x{0:X8}, -Certificateproblem:{1}", problem,
				Enum.GetName(typeof (CertificateProblem), problem)));
		}
		else if (knownSHA1Fingerprints.Contains(actualCertHash))
		{
			Debug.Log(String.Format("Phew! No certificate problems here!  Problem code 0x{0:X8}.  The certificate has a known SHA1 Fingerprint: {1}, ExpirationDate: {2}",
				problem, actualCertHash, certificate.GetExpirationDateString()));
			allowed = true;
		}
		else
		{
			Debug.Log(String.Format("Problem code 0x{0:X8}, Unknown Certificate Problem", problem));
		}

		return allowed;
	}
}
