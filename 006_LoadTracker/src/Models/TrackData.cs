namespace LoadTracker.Models
{
    /// <summary>
    /// Snapshot of one monitoring sample. Memory fields are longs; the system info service returns
    /// them in MB. ErrorMessage is a non-nullable string with no initializer, so it stays null
    /// until something assigns it.
    /// </summary>
    public record TrackData
    {
        /// <summary>
        /// Процент используемого процессора.
        /// </summary>
        public float CPUUsedPercent { get; set; }

        /// <summary>
        /// Общий объем памяти.
        /// </summary>
        public long TotalMemory { get; set; }

        /// <summary>
        /// Объем доступной памяти.
        /// </summary>
        public long AvailableMemory { get; set; }

        /// <summary>
        /// Количество ссылок.
        /// </summary>
        public uint ReferenceCount { get; set; }

        /// <summary>
        /// Время ответа от сервера приложений.
        /// </summary>
        public uint ResponseTime { get; set; }

        /// <summary>
        /// Объем занимаемой памяти LoodsmanAppService.
        /// </summary>
        public long WelletecAppMemorySize { get; set; }

        /// <summary>
        /// Ошибки при обращении к сервисам КОД.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Ответ от серсиса КОД.
        /// </summary>
        public bool IsAnswer { get; set; }
    }
}
