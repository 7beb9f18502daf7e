/*
 * Contract for gathering IConfig entries through Add and handing back request and bool-result
 * lists.
 */
using System.Collections.Generic;

public interface IConfigRequester
{
    bool ConfigMatch(IConfig _conf);
    bool Add(IConfig _conf);
    bool RequestComplete();
    List<IConfig> GetRequest();
    List<bool> GetResult();
}
