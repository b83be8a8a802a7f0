/*
 * Contract for starting a process by page type, updating it and ending it.
 */
namespace CalbeLor.ExperimentData
{
    public interface IStartProcess
    {
        public void Start(int pageType);
        public void End();
        public void Update(string dataInfo);
    }
}
