// log4net reads its configuration (logger "Local") from solsarix.Local.exe.config.
[assembly: log4net.Config.XmlConfigurator]
