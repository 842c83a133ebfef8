-- Bonds dated from now, for the tests and as sample data: current (open now), past (closed) and forthcoming (not yet open).
-- Client user 2 is of type IND; user 3 is in group 3, which holds no ACL.
DELETE FROM bonds;
INSERT INTO bonds (bond_code, bond_name, url, issue_start, issue_end, status, issue_price, coupon_rate, client_types)
SELECT 'CUR' || to_char(n, 'FM00'), 'Current Bond ' || n, 'https://bonds.example/' || n,
       localtimestamp - interval '2 days' + n * interval '1 minute', localtimestamp + interval '2 days', 1, 1000, 7.5, 'IND,HUF'
FROM generate_series(1, 10) AS n;
INSERT INTO bonds (bond_code, bond_name, url, issue_start, issue_end, status, issue_price, coupon_rate, client_types) VALUES
    ('CUR11', 'O''Neil Infra Bond', 'www.oneil.example', localtimestamp - interval '1 day', localtimestamp + interval '3 days', 1, 500, 8.25, 'IND'),
    ('CURCORP', 'Corporate Only Bond', NULL, localtimestamp - interval '1 day', localtimestamp + interval '3 days', 1, 500, 8, 'CORP'),
    ('CURINACT', 'Inactive Bond', NULL, localtimestamp - interval '1 day', localtimestamp + interval '3 days', 2, 500, 8, 'IND'),
    ('PAST01', 'Closed Bond', NULL, localtimestamp - interval '30 days', localtimestamp - interval '20 days', 1, 100, 6, 'IND'),
    ('PASTTODAY', 'Closed Today Bond', NULL, localtimestamp - interval '10 days', date_trunc('day', localtimestamp), 1, 100, 6, 'IND'),
    ('FUT01', 'Future Bond', NULL, localtimestamp + interval '5 days', localtimestamp + interval '9 days', 1, 100, 9, 'IND');
INSERT INTO users VALUES (3, 3, 'viewer', 'IND', 0) ON CONFLICT DO NOTHING;
