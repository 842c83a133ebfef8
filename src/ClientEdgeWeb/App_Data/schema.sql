-- The ClientEdgeWeb database: bond issues, users with their client type and products, and each group's ACLs,
-- with the users and ACLs that sign-in needs. Loading it again keeps what is there.
CREATE TABLE IF NOT EXISTS bonds (
    bond_code varchar(20) PRIMARY KEY,
    bond_name varchar(100) NOT NULL,
    url varchar(200),
    issue_start timestamp,
    issue_end timestamp,
    status int NOT NULL DEFAULT 1, -- 1 active, 2 inactive
    issue_price numeric(12, 2),
    coupon_rate numeric(5, 2),
    client_types varchar(100) NOT NULL DEFAULT '' -- the client types that may apply, such as IND,HUF
);

CREATE TABLE IF NOT EXISTS users (
    user_id int PRIMARY KEY,
    group_id int NOT NULL,
    user_name varchar(50) NOT NULL,
    client_type varchar(10),
    products_allowed int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS group_acls (
    group_id int,
    acl_id int, -- 285 apply, 286 view, 287 add, 288 edit
    PRIMARY KEY (group_id, acl_id)
);

-- group 1 is the admin group (web.config's AdminGroupId), group 2 the clients
INSERT INTO users VALUES (1, 1, 'admin', NULL, 1), (2, 2, 'client', 'IND', 1) ON CONFLICT DO NOTHING;
INSERT INTO group_acls VALUES (1, 285), (1, 286), (1, 287), (1, 288), (2, 285), (2, 286) ON CONFLICT DO NOTHING;
