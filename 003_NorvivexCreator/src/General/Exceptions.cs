using System;

namespace Norvivex.Creator.General {
	/// <summary>
	/// An exception class for when the system is unable to parse a file.
	/// </summary>
	public class FileReadException : Exception {
		/// <summary>
		/// The parameterless form leaves Message as the framework's generic default text, so any
		/// caller that shows Message to the user should pass its own message instead.
		/// </summary>
		public FileReadException() { }

		public FileReadException(string message) : base(message) { }

		/// <summary>
		/// Pass the underlying parse or I/O error here so that its type and stack trace survive in
		/// InnerException for logging.
		/// </summary>
		public FileReadException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// An exception class for when the CS is unable to discover a device on the network.
	/// </summary>
	public class DeviceNotFoundException : Exception {
		public DeviceNotFoundException() { }

		public DeviceNotFoundException(string message) : base(message) { }

		public DeviceNotFoundException(string message, Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// Like every class in this file, this derives straight from Exception, with no shared base
	/// type. A handler must therefore name each type it wants to catch, or catch Exception and take
	/// everything.
	/// </summary>
	public class FirmwareOutOfDateException : Exception {
		public FirmwareOutOfDateException() { }

		public FirmwareOutOfDateException(string message) : base(message) { }

		public FirmwareOutOfDateException(string message, Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// A catch of UsbConnectionLostTypeException does not cover this type, nor does a catch of this
	/// type cover that one. Both must be listed when both can occur.
	/// </summary>
	public class UsbLockoutException : Exception {
		public UsbLockoutException() { }

		public UsbLockoutException(string message) : base(message) { }

		public UsbLockoutException(string message, Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// An exception class for when the CS is trying to use an out of date EQ Preset and it doesn't exist.
	/// </summary>
	public class EqPresetOutOfDateException : Exception {
		public EqPresetOutOfDateException() { }

		public EqPresetOutOfDateException(string message) : base(message) { }

		public EqPresetOutOfDateException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// an exception class for when the cs is unable to unzip the file provided
	/// </summary>
	public class FileCompressionTypeException : Exception {
		public FileCompressionTypeException() { }

		public FileCompressionTypeException(string message) : base(message) { }

		public FileCompressionTypeException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// Despite the "Type" suffix, this is an ordinary exception like the others, not a descriptor
	/// of a type.
	/// </summary>
	public class UsbConnectionLostTypeException : Exception {
		public UsbConnectionLostTypeException() { }

		public UsbConnectionLostTypeException(string message) : base(message) { }

		public UsbConnectionLostTypeException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// an exception class for when the subnet has no vacancies that are not tactus
	/// </summary>
	public class SubnetNoVacancyTypeException : Exception {
		public SubnetNoVacancyTypeException() { }

		public SubnetNoVacancyTypeException(string message) : base(message) { }

		public SubnetNoVacancyTypeException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// an exception class for when the graphway has an issue with the wirings in the cs
	/// </summary>
	public class PmSeriesWiringException : Exception {
		public PmSeriesWiringException() { }

		public PmSeriesWiringException(string message) : base(message) { }

		public PmSeriesWiringException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// an exception class for when the cs is unable to send the netlist for the file provided
	/// </summary>
	public class NetlistSendException : Exception {
		public NetlistSendException() { }

		public NetlistSendException(string message) : base(message) { }

		/// <summary>
		/// Keep the transport failure as InnerException so that the cause of a failed send stays
		/// visible.
		/// </summary>
		public NetlistSendException(string message, Exception innerException) : base(message, innerException) { }
	}
}
