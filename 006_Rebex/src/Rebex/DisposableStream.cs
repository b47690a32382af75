/*
 * Stream base that runs an overridable OnDispose hook only on explicit disposal, before base
 * cleanup.
 */
using System;
using System.IO;

namespace Rebex
{
	internal abstract class DisposableStream : Stream, IDisposable
	{
		protected DisposableStream()
		{ }

		protected virtual void OnDispose()
		{ }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				OnDispose();
			base.Dispose(disposing);
		}
	}
}
